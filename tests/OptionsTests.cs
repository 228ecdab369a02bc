/*
 * Tests the options dialog and its pages. Each page keeps its control values under a key named
 * after the page below Software\Talnonex\Conversion\Options. Export shows the fixed AAMA/ASTM, DXF
 * and IGES pages. Import builds its pages from the given plugins, ordered by their sort priority,
 * drops a plugin whose GetGUIOptions throws and deletes that plugin's options key. OK saves every
 * page, Cancel reverts the controls, and the last selected tab is remembered for the next dialog.
 * Dialogs opened by GUI_Library calls are driven through OnNextDialog handlers, and
 * TabsOfNextDialog collects their tab texts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Talnonex.ConversionInterfaces;
using Talnonex.ConversionUtility.DataTypes;
using Talnonex.GUILibrary;
using Xunit;

namespace GUILibrary.Tests
{
    public class OptionsTests : TestBase
    {
        [Fact]
        public void ExportOptionsSaveOnOkRevertOnCancelAndRememberTheTab()
        {
            bool refreshed = false;
            using (OptionsForm form = new OptionsForm(ConvertDirection.Export, null))
            {
                // Pressing OK must raise RefreshMenuState with true.
                form.RefreshMenuState += status => refreshed = status;
                form.Show();
                System.Windows.Forms.TabControl tabs = Find<System.Windows.Forms.TabControl>(form, "tabControlOptions");
                Assert.Equal(new[] { "AAMA/ASTM", "DXF", "IGES" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                Find<CheckBox>(form, "checkBoxBlocks").Checked = true;
                // Selecting DXF before OK is what the second form must reopen on.
                tabs.SelectedIndex = 1;
                Find<Button>(form, "buttonOK").PerformClick();
            }
            Assert.True(refreshed);
            Assert.Equal("True", RegistryValue(@"Conversion\Options\AAMA_ASTM_Export", "checkBoxBlocks"));
            // The DXF page was never touched, yet its default 0.25 is stored, so OK saves every
            // page and not only the changed one.
            Assert.Equal("0.25", RegistryValue(@"Conversion\Options\DXF_OUT_Export", "PieceCharSize"));
            using (OptionsForm form = new OptionsForm(ConvertDirection.Export, null))
            {
                form.Show();
                Assert.Equal("DXF", Find<System.Windows.Forms.TabControl>(form, "tabControlOptions").SelectedTab.Text);
                TextBox size = Find<TextBox>(form, "PieceCharSize");
                size.Text = "1.5";
                // Cancel puts the saved value back into the text box and must not write the edited
                // 1.5.
                Find<Button>(form, "buttonCancel").PerformClick();
                Assert.Equal("0.25", size.Text);
            }
            Assert.Equal("0.25", RegistryValue(@"Conversion\Options\DXF_OUT_Export", "PieceCharSize"));
            // A value written straight to the registry, which the next form is only created and
            // disposed over without being shown.
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Talnonex\Conversion\Options\DXF_OUT_Export", "PieceNotation", "Millimeters");
            using (OptionsForm form = new OptionsForm(ConvertDirection.Export, null))
                Assert.Equal(3, Find<System.Windows.Forms.TabControl>(form, "tabControlOptions").TabCount);
            Assert.Equal("True", RegistryValue(@"Conversion\Options\AAMA_ASTM_Export", "checkBoxBlocks"));
            // After that form, the DXF value written at the start of this block is expected to be
            // gone, while the AAMA value saved through OK stays.
            Assert.Null(RegistryValue(@"Conversion\Options\DXF_OUT_Export", "PieceNotation"));
        }
    
        [Fact]
        public void ImportOptionsFollowThePluginsPriorityAndResetAFailingModule()
        {
            // The options key is named after the test assembly, which also holds ThrowingPlugin.
            // Creating it empty lets the test check that a failing module's key gets deleted.
            string module = typeof(ThrowingPlugin).Assembly.GetName().Name;
            Registry.CurrentUser.CreateSubKey(@"Software\Talnonex\Conversion\Options\" + module).Dispose();
            // Plugins[0] gives the "DXF Import" page, as a later test shows. The expected tab
            // order AAMA then DXF therefore comes from sort priority, not from array order. The
            // throwing plugin sits between them and must not get a tab.
            ImportPluginBase[] plugins = { ExampleHost.Program.Plugins[0], new ThrowingPlugin(), ExampleHost.Program.Plugins[1] };
            using (OptionsForm form = new OptionsForm(ConvertDirection.Import, plugins))
            {
                form.Show();
                System.Windows.Forms.TabControl tabs = Find<System.Windows.Forms.TabControl>(form, "tabControlOptions");
                Assert.Equal(new[] { "AAMA_ASTM_Import", "DXF_Import" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Name));
                // Advanced is only offered for export.
                Assert.False(Find<Button>(form, "buttonAdvanced").Visible);
                tabs.SelectedIndex = 1;
                // textBoxPrefix is found on the whole form. The assertion below shows it lives on
                // the AAMA page, whose key for import is nested under the host's name,
                // ExampleHost.
                Find<TextBox>(form, "textBoxPrefix").Text = "NEW_";
                Find<Button>(form, "buttonOK").PerformClick();
            }
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\Talnonex\Conversion\Options\" + module));
            Assert.Equal("NEW_", RegistryValue(@"Conversion\Options\ExampleHost\AAMA_ASTM_Import", "textBoxPrefix"));
            using (OptionsForm form = new OptionsForm(ConvertDirection.Import, ExampleHost.Program.Plugins))
                Assert.Equal("DXF_Import", Find<System.Windows.Forms.TabControl>(form, "tabControlOptions").SelectedTab.Name);
            using (OptionsForm form = new OptionsForm(ConvertDirection.Import, new ImportPluginBase[] { new ThrowingPlugin() }))
            {
                form.Show();
                Find<Button>(form, "buttonOK").PerformClick();
                // With only a failing plugin there are no pages at all, yet OK still closes the
                // form with DialogResult.OK.
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }

        [Fact]
        public void OneExportPageIsShownForItsType()
        {
            List<string> tabs = TabsOfNextDialog("buttonOK");
            // The OptionPage value is passed as an int, and the dialog holds only the page for
            // that export type.
            Assert.Equal(DialogResult.OK, new GUI_Library().DisplayOptionsForExportType((int)OptionPage.DXF_OUT_Export));
            Assert.Equal(new[] { "DXF" }, tabs);
        }

        [Fact]
        public void AControlIsShownAsADialog()
        {
            UserControl control = ExampleHost.Program.Plugins[0].GetGUIOptions();
            // Wrapping a single control: it is docked to fill the form, and the expected title is
            // "DXF Import".
            using (OptionsForm form = new OptionsForm(control))
            {
                Assert.Equal("DXF Import", form.Text);
                Assert.Equal(DockStyle.Fill, control.Dock);
                OnNextDialog(dialog => Find<Button>(dialog, "buttonCancel").PerformClick());
                // ShowDialog blocks, so Cancel is pressed by the handler registered just before.
                Assert.Equal(DialogResult.Cancel, form.ShowDialog());
            }
        }

        [Fact]
        public void AamaPageReadsTheRegistryAndRestoresItsDefaults()
        {
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Talnonex\Conversion\Options\AAMA_ASTM_Export", "comboBoxUnits", "Metric");
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Talnonex\Conversion\Options\AAMA_ASTM_Export", "radioButton2", "True");
            // The page reads the registry as it is constructed. checkBoxPerimeter has no stored
            // value here and comes up checked by default.
            using (AAMA_ASTM_Export page = new AAMA_ASTM_Export())
            {
                Assert.Equal("Metric", Find<ComboBox>(page, "comboBoxUnits").Text);
                Assert.True(Find<RadioButton>(page, "radioButton2").Checked);
                Assert.True(Find<CheckBox>(page, "checkBoxPerimeter").Checked);
                // RestoreDefaults resets only the controls (English units, radioButton1); the
                // registry keeps "Metric" until SaveChanges.
                Find<Button>(page, "RestoreDefaults").PerformClick();
                Assert.Equal("English", Find<ComboBox>(page, "comboBoxUnits").Text);
                Assert.True(Find<RadioButton>(page, "radioButton1").Checked);
                Assert.Equal("Metric", RegistryValue(@"Conversion\Options\AAMA_ASTM_Export", "comboBoxUnits"));
                Find<CheckBox>(page, "checkBoxBlocks").Checked = true;
                // LoadOnInit is expected to leave the unsaved check on checkBoxBlocks in place.
                page.LoadOnInit();
                Assert.True(Find<CheckBox>(page, "checkBoxBlocks").Checked);
                page.SaveChanges();
            }
            // SaveChanges wrote the restored default "English".
            Assert.Equal("English", RegistryValue(@"Conversion\Options\AAMA_ASTM_Export", "comboBoxUnits"));
        }

        [Fact]
        public void AdvancedOpensTheAdvancedExportDialog()
        {
            Form advanced = null;
            using (OptionsForm form = new OptionsForm(ConvertDirection.Export, null))
            {
                form.Show();
                OnNextDialog(dialog => { advanced = dialog; Find<Button>(dialog, "buttonOK").PerformClick(); });
                Find<Button>(form, "buttonAdvanced").PerformClick();
            }
            // The dialog opened by Advanced must be the Advanced_Export form.
            Assert.IsType<Talnonex.ConversionInfoManager.Advanced_Export>(advanced);
        }

        [Fact]
        public void ConverterOptionsShowThePageOfThatName()
        {
            List<string> tabs = TabsOfNextDialog("buttonCancel");
            Assert.Equal(DialogResult.Cancel, new GUI_Library().DisplayOptionsForConverter("IGES_Export"));
            Assert.Equal(new[] { "IGES" }, tabs);
            // An unknown converter name and the string "2" both give DialogResult.None. The
            // handler closes any window that opens anyway.
            using (OnNextDialog(dialog => dialog.Close()))
                foreach (string name in new[] { "PDF_Export", "2" })
                    Assert.Equal(DialogResult.None, new GUI_Library().DisplayOptionsForConverter(name));
        }

        [Fact]
        public void InitOptionsRegistryWritesEveryPage()
        {
            MakeStorage();
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Talnonex\Conversion\Options\DXF_OUT_Export", "PieceCharSize", "1.5");
            // Defaults are written for every page (checkBoxPerimeter True, PieceNotation Inches),
            // but the existing PieceCharSize 1.5 is kept. A storage value is also written under
            // Design\Export\StandardDXF.
            new GUI_Library().InitOptionsRegistry();
            Assert.Equal("True", RegistryValue(@"Conversion\Options\AAMA_ASTM_Export", "checkBoxPerimeter"));
            Assert.Equal("1.5", RegistryValue(@"Conversion\Options\DXF_OUT_Export", "PieceCharSize"));
            Assert.Equal("Inches", RegistryValue(@"Conversion\Options\DXF_OUT_Export", "PieceNotation"));
            Assert.Equal("DISK1:AREA1", RegistryValue(@"Conversion\Design\Export\StandardDXF", "PiecePlotParamStorage"));
        }

        /// <summary>
        /// The tab texts of the next options dialog, filled when it has opened and the button has
        /// closed it.
        /// </summary>
        private static List<string> TabsOfNextDialog(string button)
        {
            // The list is filled only inside the handler, so callers read it after the dialog call
            // has returned, as the tests above do.
            List<string> tabs = new List<string>();
            OnNextDialog(dialog =>
            {
                tabs.AddRange(Find<System.Windows.Forms.TabControl>(dialog, "tabControlOptions").TabPages.Cast<TabPage>().Select(p => p.Text));
                Find<Button>(dialog, button).PerformClick();
            });
            return tabs;
        }

        /// <summary>
        /// GetGUIOptions always throws IOException, so this plugin can never supply a page. It
        /// stands in for a module whose settings fail to load.
        /// </summary>
        private class ThrowingPlugin : ImportPluginBase
        {
            public override UserControl GetGUIOptions()
            {
                throw new System.IO.IOException("broken settings");
            }

            public override string GetGUIName()
            {
                return "Broken";
            }

            public override int getSortPriority()
            {
                return 0;
            }
        }
    }
}
