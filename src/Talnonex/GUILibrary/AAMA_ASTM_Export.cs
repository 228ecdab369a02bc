/*
 * Builds the option panel for AAMA/ASTM export: a group of seven check boxes, a units drop-down, a
 * pair of radio buttons and a Restore Defaults button. Labels, items and layout come from the
 * form's resources. The base class is keyed with the name "AAMA_ASTM_Export". Construction lays
 * out the controls first and then calls the inherited ReadValues, so the controls exist before any
 * values are read into them. Export hands the control itself to OptionsForm, which places it on a
 * tab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Talnonex.Options;
using Talnonex.RegistryKit;
using Talnonex.ConversionUtility.DataTypes;

namespace Talnonex.GUILibrary
{
    public class AAMA_ASTM_Export : Options.GUIOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox checkBoxPerimeter;
        private System.Windows.Forms.CheckBox checkBoxPieceText;
        private System.Windows.Forms.CheckBox checkBoxExtractStyleName;
        private System.Windows.Forms.CheckBox checkBoxPerimeterOneLine;
        private System.Windows.Forms.CheckBox checkBoxBlocks;
        private System.Windows.Forms.CheckBox checkBoxSewLines;
        private System.Windows.Forms.CheckBox checkBoxAngledNotches;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBoxUnits;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox RuleOptions;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.Button RestoreDefaults;

        /// <summary>
        /// Returns the control itself, so the caller can add this instance straight onto a tab page
        /// as a UserControl.
        /// </summary>
        public override Options.GUIOptions Export
        {
            get
            {
                return this;
            }
        }

        public AAMA_ASTM_Export()
            : base("AAMA_ASTM_Export")
        {
            // Must come before ReadValues, because the check boxes, combo box and radio buttons
            // are only created here.
            this.InitializeComponent();
            this.ReadValues();
        }

        /// <summary>
        /// Wired to the button's Click event in InitializeComponent; defers the reset entirely to
        /// the inherited RestoreDefaultValues.
        /// </summary>
        private void RestoreDefaults_Click(object sender, EventArgs e)
        {
            this.RestoreDefaultValues();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AAMA_ASTM_Export));
            this.checkBoxPerimeter = new System.Windows.Forms.CheckBox();
            this.checkBoxPieceText = new System.Windows.Forms.CheckBox();
            this.checkBoxExtractStyleName = new System.Windows.Forms.CheckBox();
            this.checkBoxPerimeterOneLine = new System.Windows.Forms.CheckBox();
            this.checkBoxBlocks = new System.Windows.Forms.CheckBox();
            this.checkBoxSewLines = new System.Windows.Forms.CheckBox();
            this.checkBoxAngledNotches = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBoxUnits = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.RuleOptions = new System.Windows.Forms.GroupBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.RestoreDefaults = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.RuleOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxPerimeter
            // 
            resources.ApplyResources(this.checkBoxPerimeter, "checkBoxPerimeter");
            this.checkBoxPerimeter.Name = "checkBoxPerimeter";
            this.checkBoxPerimeter.Tag = "";
            this.checkBoxPerimeter.UseVisualStyleBackColor = true;
            // 
            // checkBoxPieceText
            // 
            resources.ApplyResources(this.checkBoxPieceText, "checkBoxPieceText");
            this.checkBoxPieceText.Name = "checkBoxPieceText";
            this.checkBoxPieceText.Tag = "";
            this.checkBoxPieceText.UseVisualStyleBackColor = true;
            // 
            // checkBoxExtractStyleName
            // 
            resources.ApplyResources(this.checkBoxExtractStyleName, "checkBoxExtractStyleName");
            this.checkBoxExtractStyleName.Name = "checkBoxExtractStyleName";
            this.checkBoxExtractStyleName.Tag = "";
            this.checkBoxExtractStyleName.UseVisualStyleBackColor = true;
            // 
            // checkBoxPerimeterOneLine
            // 
            resources.ApplyResources(this.checkBoxPerimeterOneLine, "checkBoxPerimeterOneLine");
            this.checkBoxPerimeterOneLine.Name = "checkBoxPerimeterOneLine";
            this.checkBoxPerimeterOneLine.Tag = "";
            this.checkBoxPerimeterOneLine.UseVisualStyleBackColor = true;
            // 
            // checkBoxBlocks
            // 
            resources.ApplyResources(this.checkBoxBlocks, "checkBoxBlocks");
            this.checkBoxBlocks.Name = "checkBoxBlocks";
            this.checkBoxBlocks.Tag = "";
            this.checkBoxBlocks.UseVisualStyleBackColor = true;
            // 
            // checkBoxSewLines
            // 
            resources.ApplyResources(this.checkBoxSewLines, "checkBoxSewLines");
            this.checkBoxSewLines.Name = "checkBoxSewLines";
            this.checkBoxSewLines.Tag = "";
            this.checkBoxSewLines.UseVisualStyleBackColor = true;
            // 
            // checkBoxAngledNotches
            // 
            resources.ApplyResources(this.checkBoxAngledNotches, "checkBoxAngledNotches");
            this.checkBoxAngledNotches.Name = "checkBoxAngledNotches";
            this.checkBoxAngledNotches.Tag = "";
            this.checkBoxAngledNotches.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxAngledNotches);
            this.groupBox1.Controls.Add(this.checkBoxPerimeter);
            this.groupBox1.Controls.Add(this.checkBoxPieceText);
            this.groupBox1.Controls.Add(this.checkBoxExtractStyleName);
            this.groupBox1.Controls.Add(this.checkBoxPerimeterOneLine);
            this.groupBox1.Controls.Add(this.checkBoxBlocks);
            this.groupBox1.Controls.Add(this.checkBoxSewLines);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // comboBoxUnits
            // 
            this.comboBoxUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnits.FormattingEnabled = true;
            this.comboBoxUnits.Items.AddRange(new object[] {
            resources.GetString("comboBoxUnits.Items"),
            resources.GetString("comboBoxUnits.Items1")});
            resources.ApplyResources(this.comboBoxUnits, "comboBoxUnits");
            this.comboBoxUnits.Name = "comboBoxUnits";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // RuleOptions
            // 
            this.RuleOptions.Controls.Add(this.radioButton1);
            this.RuleOptions.Controls.Add(this.radioButton2);
            resources.ApplyResources(this.RuleOptions, "RuleOptions");
            this.RuleOptions.Name = "RuleOptions";
            this.RuleOptions.TabStop = false;
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton2
            // 
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.TabStop = true;
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // RestoreDefaults
            // 
            resources.ApplyResources(this.RestoreDefaults, "RestoreDefaults");
            this.RestoreDefaults.Name = "RestoreDefaults";
            this.RestoreDefaults.UseVisualStyleBackColor = true;
            this.RestoreDefaults.Click += new System.EventHandler(this.RestoreDefaults_Click);
            // 
            // AAMA_ASTM_Export
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.RestoreDefaults);
            this.Controls.Add(this.RuleOptions);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxUnits);
            this.Controls.Add(this.groupBox1);
            this.Name = "AAMA_ASTM_Export";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.RuleOptions.ResumeLayout(false);
            this.RuleOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
