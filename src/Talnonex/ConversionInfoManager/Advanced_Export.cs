/*
 * A non-resizable dialog whose only control is an OK button. It is also the accept button, so
 * Enter or a click returns DialogResult.OK.
 */
using System.Windows.Forms;

namespace Talnonex.ConversionInfoManager
{
    /// <summary>
    /// Advanced export dialog, opened by the Advanced button of the export options.
    /// </summary>
    public class Advanced_Export : Form
    {
        private Button buttonOK;

        public Advanced_Export()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Advanced_Export));
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // Advanced_Export
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Advanced_Export";
            this.ResumeLayout(false);
        }
    }
}
