using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GUILibrary.Tests
{
    /// <summary>
    /// Each test starts with an empty registry area of the program, in a registry of its own.
    /// </summary>
    public abstract class TestBase
    {
        static TestBase()
        {
            string home = Path.Combine(Path.GetTempPath(), "guilibrary-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("HOME", home);
        }

        protected TestBase()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Talnonex", false);
        }

        protected static string RegistryValue(string key, string name)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(@"Software\Talnonex\" + key))
                return k == null ? null : k.GetValue(name) as string;
        }

        protected static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        protected static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        protected static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        protected static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control control in parent.Controls)
                foreach (Control child in new[] { control }.Concat(AllControls(control)))
                    yield return child;
        }

        /// <summary>
        /// Types the path into a file dialog and accepts it.
        /// </summary>
        protected static void ChooseFile(Form dialog, string path)
        {
            AllControls(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            AllControls(dialog).OfType<Button>().First(b => b.Text.Contains("Open") || b.Text.Contains("Save")).PerformClick();
        }

        /// <summary>
        /// A storage of the CAD stand-in in a new folder: two disk devices and an SQL device with
        /// nested areas, pieces, a model and the DXF page's plot parameters.
        /// </summary>
        protected static string MakeStorage()
        {
            string root = Path.Combine(Path.GetTempPath(), "storage-" + Guid.NewGuid().ToString("N"));
            foreach (string file in new[] { "disk/DISK1/AREA1/FRONT.20", "disk/DISK1/AREA1/BACK.20", "disk/DISK1/AREA1/SHIRT.12", "disk/DISK1/AREA1/PLOT.65536",
                                            "disk/DISK1/AREA2/SLEEVE.20", "disk/DISK2/DATA/COLLAR.20", "sql/SQL1/ARCHIVE/OLD.20", "sql/SQL1/PROJECTS/SUMMER/JACKET.20" })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, file)));
                File.WriteAllText(Path.Combine(root, file), file);
            }
            Environment.SetEnvironmentVariable("CAD_STORAGE", root);
            return root;
        }

        /// <summary>
        /// Runs act on the next dialog that opens, from inside its modal loop.
        /// </summary>
        protected static Timer OnNextDialog(Action<Form> act)
        {
            int before = Application.OpenForms.Count;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (Application.OpenForms.Count <= before || dialog == null || !dialog.Visible)
                    return;
                timer.Dispose();
                act(dialog);
            };
            timer.Start();
            return timer;
        }
    }
}
