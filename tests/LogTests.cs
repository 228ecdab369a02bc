/*
 * Tests the window that shows the results of a conversion report. Each report is a pipe-separated
 * text that ExampleHost.Program.BuildLog turns into a native log structure. The library reads that
 * structure directly, or Table() marshals it and has Worker.GetLogImportData fill a result
 * DataTable with it. Windows opened by library calls are inspected through OnNextDialog handlers,
 * which are registered before the call, capture values into locals and close the form. The test
 * then asserts on those values once the call has returned. VisibleRows and Click read and drive
 * the "dataGridShowResults" grid that every test here relies on.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Talnonex.ConversionUtility.DataTypes;
using Talnonex.GUILibrary;
using Talnonex.Grid;
using Talnonex.Utils;
using Talnonex.WorkerLibrary;
using Xunit;

namespace GUILibrary.Tests
{
    public class LogTests : TestBase
    {
        /// <summary>
        /// Item lines are followed by their messages, which belong to the item above them. The
        /// expected rows show FRONT and SHIRT as saved ("Yes"), BACK as not saved ("No") and the
        /// Style line with an empty Saved cell. FRONT gets one warning, and BACK gets one error and
        /// one warning. The quoted "BACK" in the error tests quoting in the CSV report.
        /// </summary>
        private const string Report = "Piece|FRONT|1|1|/data/FRONT|/out/FRONT.dxf|*\n"
                                    + "WarningMessage|Notch 3 lies off the perimeter\n"
                                    + "Piece|BACK|1|0\n"
                                    + "ErrorMessage|Perimeter is not closed, \"BACK\"\n"
                                    + "WarningMessage|Grain line missing\n"
                                    + "Model|SHIRT|1|1\n"
                                    + "Style|MARKER1|0|0\n";

        [Fact]
        public void AReportShowsItsItemsTotalsAndAClickedItemsMessages()
        {
            // The handler runs while the window is open, so it copies what it sees into these
            // locals and the assertions run after the display call returns.
            string[] rows = null, messages = null, collapsed = null, title = null;
            OnNextDialog(form =>
            {
                // Expected: title "Export Results", 2 pieces in total, 1 piece converted (FRONT),
                // 1 model converted and 0 markers in total.
                title = new[] { form.Text, Find<Label>(form, "labelPiecesTotal").Text, Find<Label>(form, "labelPiecesConvert").Text,
                                Find<Label>(form, "labelModelsConvert").Text, Find<Label>(form, "labelMarkersTotal").Text };
                rows = VisibleRows(form);
                // Row 1 is BACK, so the message list should hold BACK's error and warning in
                // report order. The image index tells them apart: 28 for the error and 27 for the
                // warning.
                Click(form, 1);
                messages = Find<ListView>(form, "listViewResults").Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.ImageIndex).ToArray();
                // A second click on the same row must leave the shown rows exactly as they were
                // before.
                Click(form, 1);
                collapsed = VisibleRows(form);
                form.Close();
            });
            // Called with a second argument of 2, the window is titled "Export Results", while
            // DisplayLog in a later test gives "Import Results".
            new GUI_Library().DisplayLogFromString(Report, 2);
            Assert.Equal(new[] { "Export Results", "2", "1", "1", "0" }, title);
            Assert.Equal(new[] { "FRONT Yes 0 1", "BACK No 1 1", "SHIRT Yes 0 0", "MARKER1  0 0" }, rows);
            // The embedded quotes in the error text are shown unchanged; only the CSV writer adds
            // escaping.
            Assert.Equal(new[] { "Perimeter is not closed, \"BACK\" 28", "Grain line missing 27" }, messages);
            Assert.Equal(rows, collapsed);
        }

        [Fact]
        public void AnEmptyReportShowsNothing()
        {
            int shown = 0;
            // Disposing the registration at the end of the using removes the handler, so it cannot
            // catch a window from a later test.
            using (OnNextDialog(form => { shown++; form.Close(); }))
            {
                new GUI_Library().DisplayLogFromString(string.Empty, 2);
                // Pending window messages are pumped so that a window opened late would still
                // reach the handler and be counted.
                Application.DoEvents();
            }
            Assert.Equal(0, shown);
        }

        [Fact]
        public void AnImportLogIsReadFromTheHostsMemory()
        {
            string[] rows = null;
            OnNextDialog(form => { rows = new[] { form.Text }.Concat(VisibleRows(form)).ToArray(); form.Close(); });
            // DisplayLog takes the raw pointer from BuildLog, the same structure that Table()
            // marshals. It should yield the same rows as the string path, but under the import
            // title.
            new GUI_Library().DisplayLog(ExampleHost.Program.BuildLog(Report));
            Assert.Equal(new[] { "Import Results", "FRONT Yes 0 1", "BACK No 1 1", "SHIRT Yes 0 0", "MARKER1  0 0" }, rows);
        }

        [Fact]
        public void AResultTableIsShownAsGivenInTheWindowsLastPlace()
        {
            // The first window records its bounds when it closes. A second window opened on an
            // equal table must come back at exactly those bounds.
            using (ShowDCULog form = new ShowDCULog(Table(Report)))
            {
                form.Show();
                Assert.Equal(new[] { "FRONT Yes 0 1", "BACK No 1 1", "SHIRT Yes 0 0", "MARKER1  0 0" }, VisibleRows(form));
                Assert.Equal("1", Find<Label>(form, "labelModelsTotal").Text);
                // The bounds are set after Show so that the closing window stores them rather than
                // its startup size.
                form.Bounds = new Rectangle(40, 50, 700, 500);
                form.Close();
            }
            using (ShowDCULog form = new ShowDCULog(Table(Report)))
            {
                form.Show();
                Assert.Equal(new Rectangle(40, 50, 700, 500), form.Bounds);
            }
        }

        [Fact]
        public void TheCheckBoxShowsMessagesInTheTreeWithTheirTooltip()
        {
            using (ShowDCULog form = new ShowDCULog(Table(Report)))
            {
                form.Show();
                // Checking the box puts messages into the tree as rows under their item. Only
                // FRONT's warning is expected as a row, right under FRONT, while BACK's messages
                // stay hidden. The separate message panel (Panel2) must collapse.
                Find<CheckBox>(form, "ShowMsgsInTree").Checked = true;
                Assert.Equal(new[] { "FRONT Yes 0 1", "Notch 3 lies off the perimeter  0 1", "BACK No 1 1", "SHIRT Yes 0 0", "MARKER1  0 0" }, VisibleRows(form));
                Assert.True(Find<SplitContainer>(form, "splitContainerLog").Panel2Collapsed);
                DataGrid grid = Find<DataGrid>(form, "dataGridShowResults");
                // Row 1, column 0 is the message row under FRONT. Hovering over it must show the
                // source, destination and filter taken from FRONT's Piece line.
                Rectangle cell = grid.GetCellBounds(1, 0);
                // The mouse event is raised straight on the grid, 5 pixels inside the cell,
                // instead of moving a real mouse.
                Raise(grid, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, cell.X + 5, cell.Y + 5, 0));
                Assert.Equal("Source: /data/FRONT\nDestination: /out/FRONT.dxf\nFilter: *", Field<ToolTip>(form, "logToolTip").GetToolTip(grid));
            }
        }

        [Fact]
        public void ReportWritesTheLogWhereTheUserSaysWhenItCannotBeOpened()
        {
            // A new random folder per run makes sure no earlier output is found. The test never
            // creates this folder, and the registry sends the report there.
            string folder = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N"));
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\Talnonex\Conversion", "ExportSaveFolder", folder);
            string saved = Path.Combine(folder, "log.xml");
            using (ShowDCULog form = new ShowDCULog(Table(Report)))
            {
                form.Show();
                // The first window is the error message. Its handler closes it and registers the
                // next handler, so the save dialog that follows gets the chosen path.
                OnNextDialog(error => { error.Close(); OnNextDialog(save => ChooseFile(save, saved)); });
                Find<Button>(form, "buttonReportLogResults").PerformClick();
            }
            // No CSV may be left in the configured folder; the report must go only to the path
            // picked in the save dialog.
            Assert.False(File.Exists(Path.Combine(folder, "DCUReportLog.csv")));
            // The saved file is an Office XML spreadsheet with an "Items" and a "Messages"
            // worksheet.
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            XElement[] sheets = XDocument.Load(saved).Root.Elements(ss + "Worksheet").ToArray();
            Assert.Equal(new[] { "Items", "Messages" }, sheets.Select(s => (string)s.Attribute(ss + "Name")));
            // Row index 2 is the third row: header, FRONT, then BACK, with the columns Item, Kind,
            // Saved, Errors, Warnings.
            Assert.Equal(new[] { "BACK", "Piece", "No", "1", "1" }, sheets[0].Descendants(ss + "Row").ElementAt(2).Descendants(ss + "Data").Select(d => d.Value));
            // With five cells per row, indices 0–4 are the header, 5–9 FRONT and 10–14 BACK. So
            // index 13 is BACK's Errors cell, which must be typed Number.
            Assert.Equal("Number", (string)sheets[0].Descendants(ss + "Data").ElementAt(13).Attribute(ss + "Type"));
        }

        [Fact]
        public void TheCsvReportListsItemsThenMessagesQuotingWhatNeedsIt()
        {
            string file = Path.GetTempFileName();
            CSVReport.WriteReportToFile(file, Talnonex.Utils.Report.GetReportTables(Table(Report)), true, false);
            // The items table is followed by one blank line and then the messages table. The error
            // text contains a comma and quotes, so it is wrapped in quotes with its inner quotes
            // doubled. The Style row's empty Saved stays an empty field.
            Assert.Equal(new[] { "Item,Kind,Saved,Errors,Warnings", "FRONT,Piece,Yes,0,1", "BACK,Piece,No,1,1", "SHIRT,Model,Yes,0,0", "MARKER1,Style,,0,0", "",
                                 "Item,Kind,Message", "FRONT,Warning,Notch 3 lies off the perimeter", "BACK,Error,\"Perimeter is not closed, \"\"BACK\"\"\"", "BACK,Warning,Grain line missing" },
                         File.ReadAllLines(file));
        }

        [Fact]
        public void TogglingANodeHidesAllBelowItAndShowsItsExpandedChildrenAgain()
        {
            DataTable table = DataTypes.CreateResultTable();
            // Each triple is id, parent and a type value. The rows build the tree row1 → {row2 →
            // row3, row4} and a second root row5, with parent 0 marking a root.
            foreach (int[] idParentType in new[] { new[] { 1, 0, 3 }, new[] { 2, 1, 2 }, new[] { 3, 2, 5 }, new[] { 4, 1, 2 }, new[] { 5, 0, 3 } })
                table.Rows.Add("row" + idParentType[0], null, null, 0, 0, false, 0, null, null, null, null, null, idParentType[1], idParentType[0], idParentType[2], 0, false, 0);
            // Loaded with true, only the two roots are visible at first.
            DataNode[] roots = DataNode.loadRoots(table, true);
            Func<string> visible = () => string.Join(",", table.Select("Visible = true", "nodeOrder").Select(r => r["Root"]));
            Assert.Equal(2, roots.Length);
            Assert.Equal("row1,row5", visible());
            // LastItem is true for the last child among its siblings. row3 is row2's only child,
            // row4 is row1's last child and row5 is the last root; row1 and row2 have siblings
            // after them.
            Assert.Equal(new object[] { false, false, true, true, true }, table.Rows.Cast<DataRow>().Select(r => r["LastItem"]));
            roots[0].Toggle();
            ((DataNode)table.Rows[1]["node"]).Toggle();
            Assert.Equal("row1,row2,row3,row4,row5", visible());
            // Collapsing row1 hides every descendant, including row3 two levels down.
            roots[0].Toggle();
            Assert.Equal("row1,row5", visible());
            // Expanding row1 again brings back row3 too, because row2 is still marked expanded.
            roots[0].Toggle();
            Assert.Equal("row1,row2,row3,row4,row5", visible());
            // After the nodes are rebuilt with false, toggling the first root shows only its
            // direct children: row2 starts collapsed again, so row3 stays hidden.
            DataNode.loadRoots(table, false)[0].Toggle();
            Assert.Equal("row1,row2,row4,row5", visible());
        }

        private static DataTable Table(string report)
        {
            // BuildLog returns a pointer to unmanaged memory holding a _NET_LogReport. Its item
            // pointer and count are what GetLogImportData reads to add one table row per item.
            _NET_LogReport log = (_NET_LogReport)System.Runtime.InteropServices.Marshal.PtrToStructure(ExampleHost.Program.BuildLog(report), typeof(_NET_LogReport));
            DataTable table = DataTypes.CreateResultTable();
            Worker.GetLogImportData(log.logItems, log.itemCount, table, string.Empty, 0, null, false, 0);
            return table;
        }

        private static string[] VisibleRows(Form form)
        {
            DataGrid grid = Find<DataGrid>(form, "dataGridShowResults");
            // Each shown row becomes Root, Saved, errors and warnings joined by spaces. An empty
            // Saved therefore gives the double space in "MARKER1  0 0".
            return ((DataView)grid.DataSource).Cast<DataRowView>().Select(r => string.Join(" ", r["Root"], r["Saved"], r["errors"], r["warnings"])).ToArray();
        }

        /// <summary>
        /// Presses the mouse on the first cell of a shown row.
        /// </summary>
        private static void Click(Form form, int row)
        {
            DataGrid grid = Find<DataGrid>(form, "dataGridShowResults");
            Rectangle cell = grid.GetCellBounds(row, 0);
            // The screen cursor is moved to the same point as the event's coordinates, so both
            // positions agree.
            Cursor.Position = grid.PointToScreen(new Point(cell.X + 5, cell.Y + 5));
            Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0));
        }
    }
}
