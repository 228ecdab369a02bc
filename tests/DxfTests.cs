/*
 * Drives the DXF export options page through its controls. Browsing picks a plot parameter and
 * saving stores it; changing units converts the sizes and their valid ranges; names and sizes are
 * validated. Find, Raise, Field, OnNextDialog, MakeStorage and RegistryValue come from TestBase.
 * Each check builds a fresh page and stores settings with SaveChanges.
 */
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Talnonex.GUILibrary;
using Xunit;

namespace GUILibrary.Tests
{
    public class DxfTests : TestBase
    {
        [Fact]
        public void BrowseFillsTheNameAndOkSavesTheStorageBrowsedTo()
        {
            string root = MakeStorage();
            using (DXF_OUT_Export page = new DXF_OUT_Export())
            {
                page.CreateControl();
                // The dialog handler is queued before the click because the browse button opens a
                // modal file dialog. The chosen file should fill in its name without the
                // extension.
                OnNextDialog(dialog => ChooseFile(dialog, Path.Combine(root, "disk/DISK1/AREA1/PLOT.65536")));
                Find<Button>(page, "buttonPlotParameterPiece").PerformClick();
                Assert.Equal("PLOT", Find<TextBox>(page, "PiecePlotParameter").Text);
                page.SaveChanges();
            }
            Assert.Equal("PLOT", RegistryValue(@"Conversion\Options\DXF_OUT_Export", "PiecePlotParameter"));
            // Device and area are stored together, joined by a colon, under the StandardDXF design
            // key.
            Assert.Equal("DISK1:AREA1", RegistryValue(@"Conversion\Design\Export\StandardDXF", "PiecePlotParamStorage"));
        }

        [Fact]
        public void AnotherUnitConvertsBothSizesAndTheirRanges()
        {
            using (DXF_OUT_Export page = new DXF_OUT_Export())
            {
                ComboBox units = Find<ComboBox>(page, "PieceNotation");
                TextBox pieceSize = Find<TextBox>(page, "PieceCharSize");
                // Index 1 is centimetres: 0.635 and 1.27 are 0.25 and 0.5 inches times 2.54.
                units.SelectedIndex = 1;
                Assert.Equal("0.635", pieceSize.Text);
                Assert.Equal("1.27", Find<TextBox>(page, "MarkerCharSize").Text);
                Assert.Equal("cm", Find<Label>(page, "labelPieceUnit").Text);
                Assert.Equal("cm", Find<Label>(page, "labelMarkerUnit").Text);
                pieceSize.Text = "5";
                Assert.Equal("5", Validate(page, pieceSize));
                pieceSize.Text = "5.1";
                // The allowed range converts as well, from 0.05 to 2 inches to 0.127 to 5.08 cm.
                // So 5 passes and 5.1 fails.
                Assert.Equal("Enter a number from 0.127 to 5.08.", Validate(page, pieceSize));
                units.SelectedIndex = 0;
                // The rejected 5.1 is still converted back: 5.1 / 2.54 = 2.00787, which shows as
                // 2.008.
                Assert.Equal("2.008", pieceSize.Text);
                page.SaveChanges();
            }
            // Values written straight into the registry before a new page is built show that the
            // page reads the unit and size when constructed, unconverted.
            Registry("Centimeters", "1.5");
            using (DXF_OUT_Export page = new DXF_OUT_Export())
            {
                Assert.Equal("Centimeters", Find<ComboBox>(page, "PieceNotation").Text);
                Assert.Equal("1.5", Find<TextBox>(page, "PieceCharSize").Text);
            }
        }

        [Fact]
        public void NamesAreCheckedAndAnEmptyPieceTableTakesTheDefault()
        {
            using (DXF_OUT_Export page = new DXF_OUT_Export())
            {
                TextBox pieceTable = Find<TextBox>(page, "PieceAnnotationTable");
                // Validating an empty piece table fills in DEFAULT, while the empty marker table
                // stays empty. Both count as good names.
                Assert.Null(Validate(page, pieceTable));
                Assert.Equal("DEFAULT", pieceTable.Text);
                TextBox markerTable = Find<TextBox>(page, "MarkerAnnotationTable");
                Assert.Null(Validate(page, markerTable));
                Assert.Equal(string.Empty, markerTable.Text);
                TextBox plot = Find<TextBox>(page, "MarkerPlotParameter");
                plot.Text = "PLOT:2";
                // A colon is refused in a name, but a space is allowed.
                Assert.StartsWith("A name cannot hold", Validate(page, plot));
                plot.Text = "PLOT 2";
                Assert.Null(Validate(page, plot));
                TextBox size = Find<TextBox>(page, "MarkerCharSize");
                size.Text = "abc";
                // Text that is not a number gets the range message in inches, 0.05 to 4 for
                // markers.
                Assert.Equal("Enter a number from 0.05 to 4.", Validate(page, size));
            }
        }

        private static void Registry(string unit, string size)
        {
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\Talnonex\Conversion\Options\DXF_OUT_Export", "PieceNotation", unit);
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Software\Talnonex\Conversion\Options\DXF_OUT_Export", "PieceCharSize", size);
        }

        /// <summary>
        /// Runs the box's Validating handlers: the text of a good value, the error of a bad one
        /// (which must cancel), null for a good name.
        /// </summary>
        private static string Validate(DXF_OUT_Export page, TextBox box)
        {
            CancelEventArgs e = new CancelEventArgs();
            Raise(box, "OnValidating", e);
            string error = Field<ErrorProvider>(page, "errorProviderDXFOut").GetError(box);
            // The error and Cancel must agree: a message always cancels, and no message never
            // does.
            Assert.Equal(error.Length > 0, e.Cancel);
            // A good value that starts with a digit returns its text, so numbers can be compared.
            // Any other good value returns null.
            return error.Length > 0 ? error : box.Text.Length > 0 && char.IsDigit(box.Text[0]) ? box.Text : null;
        }
    }
}
