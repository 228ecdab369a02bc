/*
 * Hosts option panels in a modal dialog, built in one of three ways. For import, each plugin that
 * returns a panel gets a tab, ordered by the plugin's sort priority. For export, the AAMA/ASTM,
 * DXF and IGES pages are always built in that order, and a single page or a bare user control can
 * also be shown. LoadTabs and LoadTab throw away the tab control and build a new one each time.
 * The selected tab's name is written to a per-direction registry item and is used to reselect the
 * tab on the next build. OK saves every tab, while Cancel or any other close cancels the selected
 * tab. FormClosed then raises RefreshMenuState(true).
 */
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Talnonex.Options;
using Talnonex.ConversionUtility.DataTypes;
using AMUtils.Library;
using Talnonex.ConversionInfoManager;
using Talnonex.RegistryKit;
using Talnonex.TabControl;

namespace Talnonex.GUILibrary
{
    public class OptionsForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TabPage tabPage1;
        private System.Windows.Forms.TabControl tabControlOptions;
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonAdvanced;
        /// <summary>
        /// Raised with true from OptionsForm_FormClosed, however the form was closed.
        /// </summary>
        public event RefreshMenuStateDelegate RefreshMenuState;
        // Delegate which can be used to invoke update of the Window menu.
        public delegate void RefreshMenuStateDelegate( bool status );

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonAdvanced = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonAdvanced
            // 
            resources.ApplyResources(this.buttonAdvanced, "buttonAdvanced");
            this.buttonAdvanced.Name = "buttonAdvanced";
            this.buttonAdvanced.UseVisualStyleBackColor = true;
            this.buttonAdvanced.Click += new System.EventHandler(this.buttonAdvanced_Click);
            // 
            // OptionsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonAdvanced);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OptionsForm_FormClosed);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Chooses which tabs LoadTabs builds, the window title, and which registry item receives
        /// the selected tab name. The user-control constructor never sets it.
        /// </summary>
        private ConvertDirection m_Direction;
        /// <summary>
        /// Read only when the direction is Import; if it is null, no plugin tabs are built.
        /// </summary>
        Talnonex.ConversionInterfaces.ImportPluginBase[] m_pluginInstances;

        public Talnonex.ConversionInterfaces.ImportPluginBase[] PluginInstances
        {
            get { return m_pluginInstances; }
            set { m_pluginInstances = value; }
        }
        private bool m_IsGUIOptionsTab;
        /// <summary>
        /// True when the first control on the selected tab derives directly from the type named by
        /// the OptionType setting. Only the immediate base type is compared, so a deeper subclass
        /// does not match. Every caller first checks TabCount &gt; 0, so that a tab is selected
        /// before this is read.
        /// </summary>
        private bool IsGUIOptionsTab
        {
            get
            {
                if (tabControlOptions.SelectedTab.Controls[0].GetType().BaseType.Name == Talnonex.Properties.OptionsDefault.Default.OptionType)
                {
                    m_IsGUIOptionsTab = true;
                }
                else
                {
                    m_IsGUIOptionsTab = false;
                }
                return m_IsGUIOptionsTab;
            }
        }
        /// <summary>
        /// With switchingVersion true, the name is stored under the opposite direction's item. For
        /// example, an Import form stores it in DCUExportOptionsTab. LoadTabs is the only caller
        /// that passes true.
        /// </summary>
        private void SaveSelectedTab(string tabName, bool switchingVersion)
        {
            // Im checking for switchingVersion because the data that i can reed from the registry depends on the location which hold the information
            // for example if i have 2 dll`s that are trying to read the import tab index it will of course only read the one that is in it's registry location which will 
            // be -1 which may cause an exaption beecause -1 is not within the bounds of the tabcontrol
            // so this is important when switching between export and import. 
            if (!switchingVersion)
            {
                if (m_Direction == ConvertDirection.Import)
                {
                    DCURegistryItems.DCUImportOptionsTab = tabName;
                }
                else
                {
                    DCURegistryItems.DCUExportOptionsTab = tabName;
                }
            }
            else
            {
                if (m_Direction == ConvertDirection.Import)
                {
                    DCURegistryItems.DCUExportOptionsTab = tabName;
                }
                else
                {
                    DCURegistryItems.DCUImportOptionsTab = tabName;
                }
            }
        }
        /// <summary>
        /// Selection sort in ascending order of TabIndex, which LoadTabs fills with each plugin's
        /// sort priority. Example: priorities [3,1,2] become [1,3,2] after i=0 and [1,2,3] after
        /// i=1. The sort is not stable, so pages with equal priority may swap order. Lists of zero
        /// or one page are left untouched.
        /// </summary>
        private void SortTabs(ArrayList tabPagesArray)
        {
            // order the tab pages by their sort priority
            for (int i = 0; i < tabPagesArray.Count - 1; i++)
            {
                int minIndex = i;
                for (int j = i + 1; j < tabPagesArray.Count; j++)
                {
                    if (((TabPageEx)tabPagesArray[j]).TabIndex < ((TabPageEx)tabPagesArray[minIndex]).TabIndex)
                    {
                        minIndex = j;
                    }
                }
                TabPageEx temp = (TabPageEx)tabPagesArray[i];
                tabPagesArray[i] = tabPagesArray[minIndex];
                tabPagesArray[minIndex] = temp;
            }
        }
        /// <summary>
        /// The plugins and the direction are stored before LoadTabs, which reads both.
        /// InitializeComponent runs first, so the form size that the tab control is fitted to is
        /// already set.
        /// </summary>
        public OptionsForm(ConvertDirection direction, ConversionInterfaces.ImportPluginBase[] pluginInstances)
        {
            this.PluginInstances = pluginInstances;
            m_Direction = direction;
            InitializeComponent();
            LoadTabs(false);
            if (m_Direction == ConvertDirection.Import)
            {
                this.Text = Talnonex.Properties.Resource.ImportOptions;
                // The Advanced button opens an export-only dialog, so it is hidden for import.
                buttonAdvanced.Visible = false;
            }
            else
            {
                this.Text = Talnonex.Properties.Resource.ExportOptions;
            }
        }
        /// <summary>
        /// Shows one page, built by CreatePage; PluginInstances stays unset.
        /// </summary>
        public OptionsForm(ConvertDirection direction, OptionPage page)
        {
            m_Direction = direction;
            InitializeComponent();
            LoadTab(page);
            if (m_Direction == ConvertDirection.Import)
            {
                this.Text = Talnonex.Properties.Resource.ImportOptions;
                buttonAdvanced.Visible = false;
            }
            else
            {
                this.Text = Talnonex.Properties.Resource.ExportOptions;
            }
        }
        /// <summary>
        /// Replaces the tab control with one holding only the requested page, and names the tab
        /// after the panel's AccessibleName. If CreatePage throws, the error is only written to the
        /// console, and the tab control is left empty.
        /// </summary>
        public void LoadTab(OptionPage pageType)
        {
            // clean up
            this.Controls.Remove(tabControlOptions);
            tabControlOptions = new System.Windows.Forms.TabControl();
            tabControlOptions.SelectedIndexChanged +=
                new System.EventHandler(this.tabControlOptions_SelectedIndexChanged);
            tabControlOptions.Location = new System.Drawing.Point(11, 11);
            tabControlOptions.Name = "tabControlOptions";
            tabControlOptions.SelectedIndex = 0;
            // Fits the tab control to the form. For example, a 400×300 form gives a 370×210 tab
            // control.
            tabControlOptions.Size = new System.Drawing.Size(this.Width - 30, this.Height - 90);
            tabControlOptions.TabIndex = 0;
            this.Controls.Add(tabControlOptions);

            // recreate tabs
            try
            {
                this.tabPage1 = new Talnonex.TabControl.TabPageEx();
                this.tabPage1.UseVisualStyleBackColor = true;
                UserControl panel;
                Options.GUIOptions optionsPage = CreatePage(pageType);
                panel = optionsPage.Export;
                panel.Location = new System.Drawing.Point(20, 15);
                tabPage1.Controls.Add(panel);
                tabPage1.Text = panel.AccessibleName;
                tabPage1.Name = panel.AccessibleName;
                tabControlOptions.TabPages.Add(tabPage1);
            }
            catch (System.Exception ex)
            {
                System.Console.Write(ex.ToString());
            }
        }
        /// <summary>
        /// Returns a new instance on every call. Any value other than the three listed pages
        /// throws.
        /// </summary>
        internal static Options.GUIOptions CreatePage(OptionPage page)
        {
            switch (page)
            {
                case OptionPage.AAMA_ASTM_Export:
                    return new AAMA_ASTM_Export();
                case OptionPage.DXF_OUT_Export:
                    return new DXF_OUT_Export();
                case OptionPage.IGES_Export:
                    return new IGES_Export();
                default:
                    throw new System.Exception("Invalide parameter - Option Page");
            }
        }

        /// <summary>
        /// reLoad is true only on the single retry from the export catch block. It suppresses the
        /// selection save below and any further retry.
        /// </summary>
        public void LoadTabs(bool reLoad)
        {
            // Skipped on the first build from the constructor, because tabControlOptions is not
            // created in InitializeComponent.
            if (tabControlOptions != null && !reLoad)
            {
                SaveSelectedTab(tabControlOptions.SelectedTab.Name, true);
            }

            // clean up
            this.Controls.Remove(tabControlOptions);
            tabControlOptions = new System.Windows.Forms.TabControl();
            tabControlOptions.SelectedIndexChanged +=
                new System.EventHandler(this.tabControlOptions_SelectedIndexChanged);
            tabControlOptions.Location = new System.Drawing.Point(11, 11);
            tabControlOptions.Name = "tabControlOptions";
            tabControlOptions.SelectedIndex = 0;
            tabControlOptions.Size = new System.Drawing.Size(this.Width - 30, this.Height - 90);
            tabControlOptions.TabIndex = 0;
            this.Controls.Add(tabControlOptions);
            
            // recreate tabs
            UserControl panel;
            // Holds the type name of the export page being built, so that a failure resets the
            // registry for that page.
            string lastPageName = string.Empty;

            //// For import, create an entry for each plugin.
            if (m_Direction == ConvertDirection.Import)
            {
                // Pages are gathered here so they can be sorted before any is added to the tab
                // control.
                ArrayList tabPagesArray = new ArrayList();

                if (m_pluginInstances != null)
                {
                    foreach (ConversionInterfaces.ImportPluginBase plugin in m_pluginInstances)
                    {
                        try
                        {
                            this.tabPage1 = new Talnonex.TabControl.TabPageEx();
                            this.tabPage1.UseVisualStyleBackColor = true;

                            panel = plugin.GetGUIOptions();

                            // A plugin whose GetGUIOptions returns null gets no tab.
                            if (panel != null)
                            {
                                panel.Location = new System.Drawing.Point(20, 15);
                                tabPage1.Controls.Add(panel);
                                tabPage1.Text = panel.AccessibleName;
                                tabPage1.Name = plugin.GetGUIName();
                                // TabIndex is reused to carry the sort priority that SortTabs
                                // orders by.
                                tabPage1.TabIndex = plugin.getSortPriority();
                                tabPagesArray.Add(this.tabPage1);
                            }
                        }
                        catch (System.InvalidOperationException ex)
                        {
                            // InvalidOperationException is only logged; no registry reset happens
                            // for it.
                            System.Console.Write(ex.ToString());
                        }
                        catch (System.Exception ex)
                        {
                            System.Console.Write(ex.ToString());
                            // Any other failure resets the registry under the plugin's assembly
                            // name. The plugin gets no tab in this build.
                            string MARSDCU_Module_Name = plugin.GetType().Module.Assembly.GetName().Name;
                            AMRegistryKit.ResetRegistry(MARSDCU_Module_Name);
                        }
                    }
                }
                SortTabs(tabPagesArray);
                for (int i = 0; i < tabPagesArray.Count; i++)
                {
                    tabControlOptions.TabPages.Add((TabPageEx)tabPagesArray[i]);
                }
                // Saved import names are plugin GUI names, matching the Name set on each plugin
                // tab.
                string tabName = DCURegistryItems.DCUImportOptionsTab;

                if (!string.IsNullOrEmpty(tabName))
                {
                    tabControlOptions.SelectedTab = tabControlOptions.TabPages[tabName];
                }
            }
            else if (m_Direction == ConvertDirection.Export)
            {
                // For export, create an entry for each export file type.
                try
                {
                    this.tabPage1 = new Talnonex.TabControl.TabPageEx();
                    this.tabPage1.UseVisualStyleBackColor = true;
                    // Each export tab's Name is its panel's AccessibleName, which is the value
                    // SaveSelectedTab stores and the lookup below matches. If a page throws, the
                    // pages after it in this block are not built.
                    lastPageName = typeof(AAMA_ASTM_Export).Name;
                    AAMA_ASTM_Export aamaPage = new AAMA_ASTM_Export();
                    panel = aamaPage.Export;
                    panel.Location = new System.Drawing.Point(20, 15);
                    tabPage1.Controls.Add(panel);
                    tabPage1.Text = panel.AccessibleName;
                    tabPage1.Name = panel.AccessibleName;
                    tabControlOptions.TabPages.Add(tabPage1);

                    this.tabPage1 = new Talnonex.TabControl.TabPageEx();
                    this.tabPage1.UseVisualStyleBackColor = true;
                    lastPageName = typeof(DXF_OUT_Export).Name;
                    DXF_OUT_Export dxfPage = new DXF_OUT_Export();
                    panel = dxfPage.Export;
                    panel.Location = new System.Drawing.Point(20, 15);
                    tabPage1.Controls.Add(panel);
                    tabPage1.Text = panel.AccessibleName;
                    tabPage1.Name = panel.AccessibleName;
                    tabControlOptions.TabPages.Add(tabPage1);

                    this.tabPage1 = new Talnonex.TabControl.TabPageEx();
                    this.tabPage1.UseVisualStyleBackColor = true;
                    lastPageName = typeof(IGES_Export).Name;
                    IGES_Export igesPage = new IGES_Export();
                    panel = igesPage.Export;
                    panel.Location = new System.Drawing.Point(20, 15);
                    tabPage1.Controls.Add(panel);
                    tabPage1.Text = panel.AccessibleName;
                    tabPage1.Name = panel.AccessibleName;
                    tabControlOptions.TabPages.Add(tabPage1);
                }
                catch (System.Exception ex)
                {
                    System.Console.Write(ex.ToString());
                    // Resets the registry for the page type that was being built when the
                    // exception occurred.
                    AMRegistryKit.ResetRegistry(lastPageName);
                    // Rebuilds once after the reset; true stops the rebuild from saving the
                    // selection of the failed control, and from rebuilding again.
                    if (!reLoad)
                        LoadTabs(true);
                }
                // The saved export name is restored after the retry as well.
                string tabName = DCURegistryItems.DCUExportOptionsTab;

                if (!string.IsNullOrEmpty(tabName))
                {
                    tabControlOptions.SelectedTab = tabControlOptions.TabPages[tabName];
                }
            }
        }

        /// <summary>
        /// Called when a different tab is selected. Tells the selected panel to load its values,
        /// but only for GUIOptions-based panels.
        /// </summary>
        private void tabControlOptions_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (tabControlOptions.TabCount > 0 && IsGUIOptionsTab)
            {
                ((Options.GUIOptions)tabControlOptions.SelectedTab.Controls[0]).LoadOnInit();
            }
        }

        private void tabControlOptions_TabIndexChanged(object sender, System.EventArgs e)
        {
            if (tabControlOptions.TabCount > 0 && IsGUIOptionsTab)
            {
                ((Options.GUIOptions)tabControlOptions.SelectedTab.Controls[0]).LoadOnInit();
            }
        }

        /// <summary>
        /// Shows a single control filling the form, with its AccessibleName as the title. No tab
        /// control is created, so tabControlOptions stays null; the button handlers and FormClosed
        /// check for this.
        /// </summary>
        public OptionsForm(UserControl userControl)
        {
            InitializeComponent();

            this.Text = userControl.AccessibleName;
            userControl.Dock = DockStyle.Fill;
            userControl.Location = new System.Drawing.Point(12, 12);

            this.Controls.Add(userControl);
        }
        /// <summary>
        /// Set by OK and Cancel, so that FormClosed does not cancel the selected tab a second time.
        /// </summary>
        private bool isClosingOnButton = false;
        /// <summary>
        /// Only the selected tab's changes are cancelled. Close then raises FormClosed, which saves
        /// the tab name again.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            isClosingOnButton = true;

            if (tabControlOptions != null && tabControlOptions.TabCount > 0)
            {
                // go throug all tabs and say cancel changes to corresponding plugin
                if (IsGUIOptionsTab)
                {
                    ((Options.GUIOptions)tabControlOptions.SelectedTab.Controls[0]).CancelChanges();
                }
                SaveSelectedTab(tabControlOptions.SelectedTab.Name, false);
            }
            this.Close();
        }

        /// <summary>
        /// IsGUIOptionsTab tests only the selected tab. After that, every tab's first control is
        /// cast to GUIOptions and saved.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            isClosingOnButton = true;

            if (tabControlOptions != null && tabControlOptions.TabCount > 0)
            {
                // go throug all tabs and say save changes to corresponding plugin
                if (IsGUIOptionsTab)
                {
                    foreach (TabPageEx page in tabControlOptions.TabPages)
                    {
                        ((Options.GUIOptions)(page.Controls[0])).SaveChanges();
                    }
                }
                SaveSelectedTab(tabControlOptions.SelectedTab.Name, false);
            }
            // Set before Close so that ShowDialog returns OK to the caller.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonAdvanced_Click(object sender, System.EventArgs e)
        {
            // Shown modally; this form waits until it is closed.
            Advanced_Export advancedExportForm = new Advanced_Export();
            advancedExportForm.ShowDialog();
        }

        /// <summary>
        /// Runs after every close, including OK and Cancel. For a close without a button, it
        /// cancels the selected tab's changes.
        /// </summary>
        private void OptionsForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if (tabControlOptions != null && tabControlOptions.TabCount > 0)
            {
                if (!isClosingOnButton)
                {
                    // go throug all tabs and say cancel changes to corresponding plugin
                    if (IsGUIOptionsTab)
                    {
                        ((Options.GUIOptions)tabControlOptions.SelectedTab.Controls[0]).CancelChanges();
                    }
                }
                SaveSelectedTab(tabControlOptions.SelectedTab.Name, false);
            }
            if (RefreshMenuState != null)
            {
                RefreshMenuState(true);
            }
        }
    }
}
