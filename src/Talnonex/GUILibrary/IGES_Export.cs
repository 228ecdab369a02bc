/*
 * The IGES export options page holds one button that restores the default values. The constructor
 * builds the controls first and only then calls ReadValues on the GUIOptions base, which it
 * creates with the name "IGES_Export".
 */
using System;
using System.Windows.Forms;

namespace Talnonex.GUILibrary
{
    /// <summary>
    /// Export settings page for IGES, shown by OptionsForm as one tab of the export dialog.
    /// </summary>
    public class IGES_Export : Options.GUIOptions
    {
        private Button RestoreDefaults;

        public IGES_Export()
            : base("IGES_Export")
        {
            this.InitializeComponent();
            this.ReadValues();
        }

        private void RestoreDefaults_Click(object sender, EventArgs e)
        {
            this.RestoreDefaultValues();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IGES_Export));
            this.RestoreDefaults = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // RestoreDefaults
            // 
            resources.ApplyResources(this.RestoreDefaults, "RestoreDefaults");
            this.RestoreDefaults.Name = "RestoreDefaults";
            this.RestoreDefaults.UseVisualStyleBackColor = true;
            this.RestoreDefaults.Click += new System.EventHandler(this.RestoreDefaults_Click);
            // 
            // IGES_Export
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.RestoreDefaults);
            this.Name = "IGES_Export";
            this.ResumeLayout(false);
        }
    }
}
