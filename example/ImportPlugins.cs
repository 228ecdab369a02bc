// The host's import plugins: two small ones, each with an options page.
using System.Drawing;
using System.Windows.Forms;
using Talnonex.ConversionInterfaces;
using Talnonex.Options;

namespace ExampleHost
{
    public class ImportPage : GUIOptions
    {
        /// <summary>
        /// Each page holds a single value control, placed at the top left with a fixed size. The
        /// key handed to the base joins the assembly name, a backslash and the plugin's GUI name,
        /// for example the assembly name followed by \DXF_Import.
        /// </summary>
        public ImportPage(string name, string title, Control value)
            : base(typeof(ImportPage).Assembly.GetName().Name + @"\" + name)
        {
            AccessibleName = title;
            Size = new Size(460, 295);
            value.Location = new Point(10, 10);
            value.Size = new Size(300, 20);
            Controls.Add(value);
            // ReadValues is called only after Controls.Add, so the value control already belongs
            // to the page when the values are read.
            ReadValues();
        }
    }

    public class DxfImportPlugin : ImportPluginBase
    {
        public override UserControl GetGUIOptions()
        {
            return new ImportPage(GetGUIName(), "DXF Import", new CheckBox { Name = "checkBoxKeepLayers", Text = "Keep layers", Checked = true });
        }

        public override string GetGUIName()
        {
            return "DXF_Import";
        }

        /// <summary>
        /// The DXF plugin returns 2 and the AAMA/ASTM plugin returns 1. The code that ranks plugins
        /// by these numbers lies outside these classes.
        /// </summary>
        public override int getSortPriority()
        {
            return 2;
        }
    }

    public class AamaImportPlugin : ImportPluginBase
    {
        public override UserControl GetGUIOptions()
        {
            return new ImportPage(GetGUIName(), "AAMA/ASTM Import", new TextBox { Name = "textBoxPrefix", Text = "IMP_" });
        }

        public override string GetGUIName()
        {
            return "AAMA_ASTM_Import";
        }

        public override int getSortPriority()
        {
            return 1;
        }
    }
}
