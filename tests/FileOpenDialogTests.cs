/*
 * Exercises the storage file-open dialog on a storage tree built by MakeStorage, with device DISK1
 * and area AREA1 written to the registry before the dialog is created. The checks walk the Look in
 * list, open areas by double-click, by Open and by the up button, filter by item type and name,
 * sort columns and check the tree levels of SQL areas. xUnit creates one instance per test, so
 * every test gets a freshly shown dialog, which Dispose closes.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Talnonex.Combo;
using Talnonex.Windows.Forms;
using Xunit;

namespace GUILibrary.Tests
{
    public class FileOpenDialogTests : TestBase, System.IDisposable
    {
        private readonly string storage;
        private readonly AMFileOpenDialog dialog;
        private readonly ListView list;

        public FileOpenDialogTests()
        {
            storage = MakeStorage();
            // These values must be written before the dialog is constructed; the dialog opens on
            // device DISK1 with its areas listed.
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Talnonex\CAD", "StorageDevice", "DISK1");
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Talnonex\CAD", "StorageArea", "AREA1");
            dialog = new AMFileOpenDialog();
            dialog.Show();
            list = Find<ListView>(dialog, "listViewItems");
        }

        [Fact]
        public void AreasOpenListTheirItemsOfATypeAndGoBackUp()
        {
            ComboBox lookIn = Find<ComboBox>(dialog, "comboBoxLookIn");
            // Look in lists devices and their areas in one flat list. Its last four entries, SQL1
            // to SUMMER, are the SQL tree checked in SqlAreasFormATreeUnderTheirDevice.
            Assert.Equal(new[] { "DISK1", "AREA1", "AREA2", "DISK2", "DATA", "SQL1", "ARCHIVE", "PROJECTS", "SUMMER" }, lookIn.Items.Cast<string>());
            Assert.Equal("DISK1", lookIn.Text);
            Assert.Equal(new[] { "AREA1", "AREA2" }, Names());
            Assert.Equal("2 storage area(s)", Status());
            // Choosing AREA2 in Look in does not open it by itself; the list still shows the
            // device's areas.
            lookIn.SelectedItem = "AREA2";
            Assert.Equal(new[] { "AREA1", "AREA2" }, Names());

            list.FocusedItem = list.Items[0];
            // A double-click opens the focused item, AREA1.
            Raise(list, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
            Assert.Equal("AREA1", lookIn.Text);
            Find<ComboBox>(dialog, "comboBoxFilesType").SelectedItem = "Piece";
            Assert.Equal(new[] { "BACK", "FRONT" }, Names());
            Assert.Equal("2 item(s)", Status());
            // The fourth subitem holds the file's UTC write time in the universal sortable "u"
            // format.
            Assert.Equal(new[] { "BACK", "24", "20" }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(3).Select(s => s.Text));
            Assert.Equal(string.Format("{0:u}", System.IO.File.GetLastWriteTimeUtc(System.IO.Path.Combine(storage, "disk/DISK1/AREA1/BACK.20"))), list.Items[0].SubItems[3].Text);
            Assert.Equal(9, list.Columns.Count);

            // The up button goes back from the area to its device.
            Find<ToolStrip>(dialog, "toolStrip").Items["toolStripButtonFolderUp"].PerformClick();
            Assert.Equal("DISK1", lookIn.Text);
            Assert.Equal(new[] { "AREA1", "AREA2" }, Names());
            list.FocusedItem = list.Items[1];
            // Open with an area focused opens that area, just as the double-click did.
            Find<Button>(dialog, "buttonOpen").PerformClick();
            Assert.Equal("AREA2", lookIn.Text);
            Assert.Equal(new[] { "SLEEVE" }, Names());
            // SUMMER lies two levels under SQL1. Opening its item JACKET closes the dialog with OK
            // and reports SQL1 as the device.
            lookIn.SelectedItem = "SUMMER";
            Assert.Equal(new[] { "JACKET" }, Names());
            list.FocusedItem = list.Items[0];
            Find<Button>(dialog, "buttonOpen").PerformClick();
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal("JACKET", dialog.ItemName);
            Assert.Equal("SQL1", dialog.StorageDevice);
        }

        [Fact]
        public void SqlAreasFormATreeUnderTheirDevice()
        {
            // The entries are read from the private availableDrives list. Skipping five leaves
            // SQL1 at level 0, ARCHIVE and PROJECTS at 1, and SUMMER at 2.
            StorageAreaInfo[] areas = Field<ArrayList>(dialog, "availableDrives").Cast<StorageAreaInfo>().ToArray();
            Assert.Equal(new[] { "Disk.ico", "Folder.ico", "Folder.ico", "SQLFolder.ico" }, areas.Skip(5).Select(a => a.Icon));
            Assert.Equal(new[] { 0, 1, 1, 2 }, areas.Skip(5).Select(a => a.Level));
        }

        [Fact]
        public void TheNameFiltersTheItemsAndANameThatMatchesNothingWarns()
        {
            Find<ComboBox>(dialog, "comboBoxLookIn").SelectedItem = "AREA1";
            Find<ComboBox>(dialog, "comboBoxFilesType").SelectedItem = "Piece";
            TextBox name = Find<TextBox>(dialog, "textBoxFileName");
            // ? matches one character and case is ignored, so f?ONT finds FRONT.
            name.Text = "f?ONT";
            Find<Button>(dialog, "buttonOpen").PerformClick();
            Assert.Equal(new[] { "FRONT" }, Names());
            string warning = null;
            // The warning box is read through its private string fields and then closed, so that
            // PerformClick can return.
            OnNextDialog(box => { warning = string.Join(" ", box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Select(f => f.GetValue(box)).OfType<string>()); box.Close(); });
            name.Text = "SLEEVE";
            Find<Button>(dialog, "buttonOpen").PerformClick();
            Assert.Contains("SLEEVE was not found.", warning);
            Assert.Empty(Names());
        }

        [Fact]
        public void AColumnSortsAscendingThenDescending()
        {
            // The lengths written here set the order of column 1: COLLAR (9 bytes) first, FRONT
            // (200 bytes) last.
            System.IO.File.WriteAllText(System.IO.Path.Combine(storage, "disk/DISK1/AREA1/FRONT.20"), new string('x', 200));
            System.IO.File.WriteAllText(System.IO.Path.Combine(storage, "disk/DISK1/AREA1/COLLAR.20"), new string('x', 9));
            Find<ComboBox>(dialog, "comboBoxLookIn").SelectedItem = "AREA1";
            Find<ComboBox>(dialog, "comboBoxFilesType").SelectedItem = "Piece";
            // A first click on a column sorts ascending and a second click on the same column
            // sorts descending. A click on another column starts ascending again.
            Raise(list, "OnColumnClick", new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "BACK", "COLLAR", "FRONT" }, Names());
            Raise(list, "OnColumnClick", new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "FRONT", "COLLAR", "BACK" }, Names());
            Raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
            Assert.Equal(new[] { "COLLAR", "BACK", "FRONT" }, Names());
            Raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
            Assert.Equal(new[] { "FRONT", "BACK", "COLLAR" }, Names());
        }

        public void Dispose()
        {
            dialog.Dispose();
        }

        private string[] Names()
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private string Status()
        {
            return Find<StatusStrip>(dialog, "statusStrip").Items["toolStripStatus"].Text;
        }
    }
}
