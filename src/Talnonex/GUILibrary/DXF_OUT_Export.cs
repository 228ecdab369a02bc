/*
 * Provides the options panel for standard DXF export, which collects piece and marker character
 * sizes, annotation tables and plot parameter names. The constructor reads four storage-area paths
 * from the registry, falling back to the default storage. It also builds a matrix of unit
 * conversion factors, binds the unit combo box and loads the saved values. Each browse button
 * opens an AccuMark file dialog in its stored storage area, keeps the area the user picked and
 * writes the selected name into the matching text box. Changing the unit rescales both character
 * sizes, and the validators scale their limits to the selected unit. When the base class raises
 * TransformValues, the four storage paths are written back to the registry.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Talnonex.AccuMarkUtils;
using Talnonex.ConversionUtility.DataTypes;
using Talnonex.Options;
using Talnonex.Properties;
using Talnonex.RegistryKit;
using Talnonex.Utils;


namespace Talnonex.GUILibrary
{
    /// <summary>
    /// Visual Interface to convert data to standard DXF format
    /// </summary>
    public class DXF_OUT_Export : GUIOptions
    {

        /// <summary>
        /// Piece and marker settings live under separate registry keys, each holding an
        /// annotation-table path and a plot-parameter storage path.
        /// </summary>
        const string StandardDXFPieceConversionRegistryFolder = @"Software\Talnonex\Conversion\Design\Export\StandardDXF";
        const string PieceAnnotationTableStorageRegistryValue = "PieceAnnotationTableStorage";
        const string PiecePlotParamStorageRegistryValue = "PiecePlotParamStorage";

        const string StandardDXFMarkerConversionRegistryFolder = @"Software\Talnonex\Conversion\Marker\Export\StandardDXF";
        const string MarkerAnnotationTableStorageRegistryValue = "MarkerAnnotationTableStorage";
        const string MarkerPlotParamStorageRegistryValue = "MarkerPlotParamStorage";

        /// <summary>
        /// Combo index of the unit the character-size text boxes are currently expressed in; it is
        /// the source row for the next rescale.
        /// </summary>
        private int OriginalSelectedIndex;
        /// <summary>
        /// Square table of factors indexed [from unit, to unit], using the same order as the
        /// combo's unit list.
        /// </summary>
        private double[,] ConversionMatrix;
        /// <summary>
        /// Counts the unit-change events to skip before rescaling; the first event, raised while
        /// the combo is filled, only increments it.
        /// </summary>
        private int LoadingPieceComboCounter;
        private double CurrentCoeficient;
        /// <summary>
        /// Index of OptionsDefault.Default.PlotReferenceUnits in the unit list; the character-size
        /// limits are stored in that unit.
        /// </summary>
        private int ReferenceUnitIndex;

        /// <summary>
        /// Storage areas in merged device/area form, used as the starting location of each browse
        /// dialog and persisted on TransformValues.
        /// </summary>
        private string PieceAnnotationTableStorage = string.Empty;
        private string PiecePlotParamStorage = string.Empty;
        private string MarkerAnnotationTableStorage = string.Empty;
        private string MarkerPlotParamStorage = string.Empty;

        private IContainer components;
        private Label label1;
        private TextBox PieceCharSize;
        private Label labelPieceUnit;
        private Label label4;
        private ComboBox PieceNotation;
        private GroupBox groupBox1;
        private Label label7;
        private GroupBox groupBox2;
        private TextBox MarkerCharSize;
        private Label labelMarkerUnit;
        private Button buttonAnnotationPiece;
        private TextBox PieceAnnotationTable;
        private Label label3;
        private Button buttonPlotParameterMarker;
        private TextBox MarkerPlotParameter;
        private Label label5;
        private Button buttonAnnotationMarker;
        private TextBox MarkerAnnotationTable;
        private Label label6;
        private Button buttonPlotParameterPiece;
        private TextBox PiecePlotParameter;
        private Label label9;
        private ErrorProvider errorProviderDXFOut;
        private ToolTip toolTipDXFOut;
        private Button RestoreDefaults;


        /// <summary>
        /// Initializes a new instance of the <see cref="DXF_OUT_Export"/> class.
        /// </summary>
        public DXF_OUT_Export()
            : base("DXF_OUT_Export")
        {
            // This has to run first, because the later lines use PieceNotation and the other
            // controls it creates.
            this.InitializeComponent();

            // Makes sure the shared export storage setting holds a usable location before anything
            // reads it.
            if (string.IsNullOrEmpty(DCURegistryItems.DCUExportStorage))
                DCURegistryItems.DCUExportStorage = DataInterface.GetDefaultStorage();

            // A missing or empty registry value falls back to the default storage, so the browse
            // dialogs always get a location to split.
            PieceAnnotationTableStorage = Convert.ToString(RegistryWorker.GetRegistryStringValue(StandardDXFPieceConversionRegistryFolder, PieceAnnotationTableStorageRegistryValue));
            if (string.IsNullOrEmpty(PieceAnnotationTableStorage))
                PieceAnnotationTableStorage = DataInterface.GetDefaultStorage();

            PiecePlotParamStorage = Convert.ToString(RegistryWorker.GetRegistryStringValue(StandardDXFPieceConversionRegistryFolder, PiecePlotParamStorageRegistryValue));
            if (string.IsNullOrEmpty(PiecePlotParamStorage))
                PiecePlotParamStorage = DataInterface.GetDefaultStorage();

            MarkerAnnotationTableStorage = Convert.ToString(RegistryWorker.GetRegistryStringValue(StandardDXFMarkerConversionRegistryFolder, MarkerAnnotationTableStorageRegistryValue));
            if (string.IsNullOrEmpty(MarkerAnnotationTableStorage))
                MarkerAnnotationTableStorage = DataInterface.GetDefaultStorage();

            MarkerPlotParamStorage = Convert.ToString(RegistryWorker.GetRegistryStringValue(StandardDXFMarkerConversionRegistryFolder, MarkerPlotParamStorageRegistryValue));
            if (string.IsNullOrEmpty(MarkerPlotParamStorage))
                MarkerPlotParamStorage = DataInterface.GetDefaultStorage();

            // The storage paths are saved only through this handler, so a browse or restore that
            // is never followed by TransformValues is not persisted.
            this.TransformValues += new TransformValuesDelegate(GUIConvertOptions_TransformValues);

            this.ConvertType = ConvertDirection.ToDesignFormat;

            LoadingPieceComboCounter = 0;
            Unit[] units = Utils.Conversion.UnitsShortVersion;
            ConversionMatrix = Utils.Conversion.CreateDataMatrix(units); //save a matrix with all convertion combinations
            // The character-size validators use this as the row for converting limits out of the
            // reference unit.
            ReferenceUnitIndex = Array.FindIndex(units, u => u.Abbreviation == OptionsDefault.Default.PlotReferenceUnits);

            // The display and value members are set before DataSource so that the list shows unit
            // names as soon as it binds. Binding can raise SelectedIndexChanged, and
            // LoadingPieceComboCounter absorbs that event.
            PieceNotation.DisplayMember = "UnitName";
            PieceNotation.ValueMember = "UnitName";
            PieceNotation.DataSource = units;
            ReadValues();
            // Taken after ReadValues so that the first user change converts from the unit the
            // loaded sizes are in.
            OriginalSelectedIndex = PieceNotation.SelectedIndex;
        }

        /// <summary>
        /// Exports this instance as a user control.
        /// </summary>
        /// <returns></returns>
        public override GUIOptions Export
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Calls open dialog to read a annotation table
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonAnnotationPiece_Click(object sender, EventArgs e)
        {
            // The stored path is split into device (SD) and area (SA) so the dialog opens where
            // the last selection came from.
            StorageArea sa = StorageAreas.SplitStorageArea(PieceAnnotationTableStorage);
            AccumarkDialogResult dlgresult = DataInterface.AMFileOpenDialog(Properties.Resource.Open,
                                                                            2u, sa.SD, sa.SA,
                                                                            string.Empty, string.Empty, false, false,
                                                                            this.Handle);

            // If the user cancels, the count is zero and the stored area and text stay unchanged.
            // Otherwise only the first selected object is used.
            if (dlgresult.count > 0)
            {
                // The dialog's device and storage are merged back into one string so the next
                // browse and the registry save use the new location.
                PieceAnnotationTableStorage = Talnonex.AccuMarkUtils.StorageAreas.MergeStorageArea(dlgresult.device,
                                                                                            dlgresult.storage);
                PieceAnnotationTable.Text = Convert.ToString(dlgresult.selectedObjects[0]);
                // Clears any earlier validation error for the text box, because a value has just
                // been chosen from the dialog.
                errorProviderDXFOut.SetError(PieceAnnotationTable, string.Empty);
            }
        }

        private void buttonPlotParameterPiece_Click(object sender, EventArgs e)
        {
            // Same flow as the annotation browse, but it uses the piece plot-parameter storage
            // area and a different object-type argument.
            StorageArea sa = StorageAreas.SplitStorageArea(PiecePlotParamStorage);

            AccumarkDialogResult dlgresult = DataInterface.AMFileOpenDialog(Properties.Resource.Open,
                                                                            65536u, sa.SD, sa.SA,
                                                                            string.Empty, string.Empty, false,
                                                                            false, this.Handle);
            if (dlgresult.count > 0)
            {
                PiecePlotParamStorage = Talnonex.AccuMarkUtils.StorageAreas.MergeStorageArea(dlgresult.device,
                                                                                           dlgresult.storage);
                PiecePlotParameter.Text = Convert.ToString(dlgresult.selectedObjects[0]);
                errorProviderDXFOut.SetError(PiecePlotParameter, string.Empty);
            }
        }

        /// <summary>
        /// Validates the piece standard dxf parameters and outputs the error on the screen
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void PieceCharSize_Validating(object sender, CancelEventArgs e)
        {
            // The combo is bound to Unit objects, so the selected item casts straight to Unit.
            Unit unit = (Unit)PieceNotation.SelectedItem;

            double lowerlimit = OptionsDefault.Default.PiecePlotCharacterSizeMin;
            double upperlimit = OptionsDefault.Default.PiecePlotCharacterSizeMax;
            // The minimum and maximum are stored in PlotReferenceUnits, so they are multiplied by
            // the factor from that unit whenever a different unit is selected.
            if (unit.Abbreviation != OptionsDefault.Default.PlotReferenceUnits)
            {
                // Example: with stored limits of 0.1 and 2 and a matrix entry of 10 for
                // reference-to-selected, the accepted range becomes 1 to 20.
                lowerlimit *= ConversionMatrix[ReferenceUnitIndex, PieceNotation.SelectedIndex];
                upperlimit *= ConversionMatrix[ReferenceUnitIndex, PieceNotation.SelectedIndex];
            }

            // FormValidator checks the text against CharacterSizeMask and the scaled limits, sets
            // the error provider and can cancel e.
            FormValidator.ValidateFormRealNumberInput(PieceCharSize, OptionsDefault.Default.CharacterSizeMask,
                                                      lowerlimit, upperlimit, this.errorProviderDXFOut, e);
        }

        private void PiecePlotParameter_Validating(object sender, CancelEventArgs e)
        {
            // The PIECE_ONLY argument restricts the check to piece plot parameters, while the
            // marker validator passes MARKER_ONLY.
            FormValidator.ValidatePlotParameterInput(PiecePlotParameter, this.errorProviderDXFOut, e, false,
                                                     ConvertDirection.ToDesignFormat, PlotParameter.PIECE_ONLY);
        }

        private void PieceAnnotationTable_Validating(object sender, CancelEventArgs e)
        {
            // Piece annotation validation passes PieceAnnotationDefault, and the marker version
            // passes an empty default and a true final flag.
            FormValidator.ValidateAnnotationInput(PieceAnnotationTable, OptionsDefault.Default.PieceAnnotationDefault,
                                                  errorProviderDXFOut, e, false, ConvertDirection.ToDesignFormat,
                                                  false);
        }

        private void buttonPlotParameterMarker_Click(object sender, EventArgs e)
        {
            // Marker counterpart of the piece plot-parameter browse, using the marker storage area
            // and its own object-type argument.
            StorageArea sa = StorageAreas.SplitStorageArea(MarkerPlotParamStorage);

            AccumarkDialogResult dlgresult = DataInterface.AMFileOpenDialog(Properties.Resource.Open,
                                                                            16384u, sa.SD, sa.SA,
                                                                            string.Empty, string.Empty, false,
                                                                            false, this.Handle);
            if (dlgresult.count > 0)
            {
                MarkerPlotParamStorage = Talnonex.AccuMarkUtils.StorageAreas.MergeStorageArea(dlgresult.device,
                                                                                            dlgresult.storage);
                MarkerPlotParameter.Text = Convert.ToString(dlgresult.selectedObjects[0]);
                errorProviderDXFOut.SetError(MarkerPlotParameter, string.Empty);
            }
        }

        private void buttonAnnotationMarker_Click(object sender, EventArgs e)
        {
            // Uses the same object-type argument as the piece annotation browse but keeps its own
            // storage area.
            StorageArea sa = StorageAreas.SplitStorageArea(MarkerAnnotationTableStorage);
            AccumarkDialogResult dlgresult = DataInterface.AMFileOpenDialog(Properties.Resource.Open,
                                                                            2u, sa.SD, sa.SA,
                                                                            string.Empty, string.Empty, false, false,
                                                                            this.Handle);

            if (dlgresult.count > 0)
            {
                MarkerAnnotationTableStorage = Talnonex.AccuMarkUtils.StorageAreas.MergeStorageArea(dlgresult.device,
                                                                                                  dlgresult.storage);
                MarkerAnnotationTable.Text = Convert.ToString(dlgresult.selectedObjects[0]);
                errorProviderDXFOut.SetError(MarkerAnnotationTable, string.Empty);
            }
        }

        /// <summary>
        /// Validates the standard dxf marker parameters and outputs the error on the screen
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void MarkerCharSize_Validating(object sender, CancelEventArgs e)
        {
            // Marker sizes share the single unit combo with the piece sizes, so the same selected
            // unit and matrix column apply here.
            Unit unit = (Unit)PieceNotation.SelectedItem;

            // The limits differ from the piece limits, but they are scaled the same way from the
            // reference unit.
            double lowerlimit = OptionsDefault.Default.MarkerPlotCharacterSizeMin;
            double upperlimit = OptionsDefault.Default.MarkerPlotCharacterSizeMax;

            if (unit.Abbreviation != OptionsDefault.Default.PlotReferenceUnits)
            {
                lowerlimit *= ConversionMatrix[ReferenceUnitIndex, PieceNotation.SelectedIndex];
                upperlimit *= ConversionMatrix[ReferenceUnitIndex, PieceNotation.SelectedIndex];
            }

            FormValidator.ValidateFormRealNumberInput(MarkerCharSize, OptionsDefault.Default.CharacterSizeMask,
                                                      lowerlimit, upperlimit, errorProviderDXFOut, e);
        }

        private void MarkerPlotParameter_Validating(object sender, CancelEventArgs e)
        {
            // Same check as the piece plot parameter, restricted to marker-only parameters.
            FormValidator.ValidatePlotParameterInput(MarkerPlotParameter, this.errorProviderDXFOut, e, false,
                                                     ConvertDirection.ToDesignFormat, PlotParameter.MARKER_ONLY);
        }

        private void MarkerAnnotationTable_Validating(object sender, CancelEventArgs e)
        {
            // An empty default is passed here, unlike the piece annotation, together with a true
            // final flag.
            FormValidator.ValidateAnnotationInput(MarkerAnnotationTable, string.Empty, this.errorProviderDXFOut, e, false,
                                                  ConvertDirection.ToDesignFormat, true);
        }

        private void PieceNotation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast unit supplies the abbreviation shown in both unit labels at the end.
            Unit unit = (Unit)PieceNotation.SelectedItem;

            //here we update the coeficient after the change of UNITS
            CurrentCoeficient = ConversionMatrix[OriginalSelectedIndex, PieceNotation.SelectedIndex];

            // Values are rescaled only after the first event has been absorbed and while an item
            // is selected; otherwise the counter is only advanced.
            if (LoadingPieceComboCounter > 0 && PieceNotation.SelectedIndex > -1)
            {
                decimal newvalue;
                if (!string.IsNullOrEmpty(PieceCharSize.Text))
                {
                    // Example: a size of 0.25 with a factor of 25.4 gives 6.35. The product passes
                    // through decimal so that decimal.Round gives exactly three places before the
                    // mask formats it.
                    newvalue = Convert.ToDecimal(Convert.ToDouble(PieceCharSize.Text) * CurrentCoeficient);
                    PieceCharSize.Text = string.Format(OptionsDefault.Default.CharacterSizeMask, decimal.Round(newvalue, 3));
                }

                // An empty box is left empty rather than converted, which avoids a parse of an
                // empty string.
                if (!string.IsNullOrEmpty(MarkerCharSize.Text))
                {
                    newvalue = Convert.ToDecimal(Convert.ToDouble(MarkerCharSize.Text) * CurrentCoeficient);
                    MarkerCharSize.Text = string.Format(OptionsDefault.Default.CharacterSizeMask, decimal.Round(newvalue, 3));
                }
                // Moving the source index forward means the next change converts from this unit,
                // not from the one used at load time.
                OriginalSelectedIndex = PieceNotation.SelectedIndex;
            }
            else
                LoadingPieceComboCounter++;

            // Both unit labels follow the one combo because piece and marker sizes share a unit.
            labelMarkerUnit.Text = unit.Abbreviation;
            labelPieceUnit.Text = unit.Abbreviation;
        }

        /// <summary>
        /// Restores the default values.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void RestoreDefaults_Click(object sender, EventArgs e)
        {
            // The base class resets the form values, and then each storage area goes back to the
            // default. These reach the registry only when TransformValues next runs.
            RestoreDefaultValues();
            PieceAnnotationTableStorage = DataInterface.GetDefaultStorage();
            PiecePlotParamStorage = DataInterface.GetDefaultStorage();
            MarkerAnnotationTableStorage = DataInterface.GetDefaultStorage();
            MarkerPlotParamStorage = DataInterface.GetDefaultStorage();
        }

        /// <summary>
        /// Transforms the values.
        /// </summary>
        private void GUIConvertOptions_TransformValues()
        {

            // Each path is saved to the same key and value name the constructor reads, so the next
            // instance starts each browse where the last one ended.
            RegistryWorker.SetRegistryStringValue(StandardDXFPieceConversionRegistryFolder, PieceAnnotationTableStorageRegistryValue, PieceAnnotationTableStorage, true);
            RegistryWorker.SetRegistryStringValue(StandardDXFPieceConversionRegistryFolder, PiecePlotParamStorageRegistryValue, PiecePlotParamStorage, true);

            RegistryWorker.SetRegistryStringValue(StandardDXFMarkerConversionRegistryFolder, MarkerAnnotationTableStorageRegistryValue, MarkerAnnotationTableStorage, true);
            RegistryWorker.SetRegistryStringValue(StandardDXFMarkerConversionRegistryFolder, MarkerPlotParamStorageRegistryValue, MarkerPlotParamStorage, true);

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposing the container also releases the error provider and tooltip, which were
            // created with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control and applies localized layout and text from resources. It wires the
        /// Validating, Click and SelectedIndexChanged handlers and adds the two group boxes, the
        /// unit combo and the restore button to the panel. Layout is suspended while the controls
        /// are built and resumed at the end so the layout is computed once.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DXF_OUT_Export));
            this.label1 = new System.Windows.Forms.Label();
            this.PieceCharSize = new System.Windows.Forms.TextBox();
            this.labelPieceUnit = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.PieceNotation = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonPlotParameterPiece = new System.Windows.Forms.Button();
            this.PiecePlotParameter = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.buttonAnnotationPiece = new System.Windows.Forms.Button();
            this.PieceAnnotationTable = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonAnnotationMarker = new System.Windows.Forms.Button();
            this.MarkerAnnotationTable = new System.Windows.Forms.TextBox();
            this.buttonPlotParameterMarker = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.MarkerPlotParameter = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.MarkerCharSize = new System.Windows.Forms.TextBox();
            this.labelMarkerUnit = new System.Windows.Forms.Label();
            this.errorProviderDXFOut = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTipDXFOut = new System.Windows.Forms.ToolTip(this.components);
            this.RestoreDefaults = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderDXFOut)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // PieceCharSize
            // 
            resources.ApplyResources(this.PieceCharSize, "PieceCharSize");
            this.PieceCharSize.Name = "PieceCharSize";
            this.PieceCharSize.Validating += new System.ComponentModel.CancelEventHandler(this.PieceCharSize_Validating);
            // 
            // labelPieceUnit
            // 
            resources.ApplyResources(this.labelPieceUnit, "labelPieceUnit");
            this.labelPieceUnit.Name = "labelPieceUnit";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // PieceNotation
            // 
            this.PieceNotation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PieceNotation.FormattingEnabled = true;
            resources.ApplyResources(this.PieceNotation, "PieceNotation");
            this.PieceNotation.Name = "PieceNotation";
            this.PieceNotation.SelectedIndexChanged += new System.EventHandler(this.PieceNotation_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonPlotParameterPiece);
            this.groupBox1.Controls.Add(this.PiecePlotParameter);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.buttonAnnotationPiece);
            this.groupBox1.Controls.Add(this.PieceAnnotationTable);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.PieceCharSize);
            this.groupBox1.Controls.Add(this.labelPieceUnit);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // buttonPlotParameterPiece
            // 
            resources.ApplyResources(this.buttonPlotParameterPiece, "buttonPlotParameterPiece");
            this.buttonPlotParameterPiece.Name = "buttonPlotParameterPiece";
            this.buttonPlotParameterPiece.UseVisualStyleBackColor = true;
            this.buttonPlotParameterPiece.Click += new System.EventHandler(this.buttonPlotParameterPiece_Click);
            // 
            // PiecePlotParameter
            // 
            resources.ApplyResources(this.PiecePlotParameter, "PiecePlotParameter");
            this.PiecePlotParameter.Name = "PiecePlotParameter";
            this.PiecePlotParameter.Validating += new System.ComponentModel.CancelEventHandler(this.PiecePlotParameter_Validating);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // buttonAnnotationPiece
            // 
            resources.ApplyResources(this.buttonAnnotationPiece, "buttonAnnotationPiece");
            this.buttonAnnotationPiece.Name = "buttonAnnotationPiece";
            this.buttonAnnotationPiece.UseVisualStyleBackColor = true;
            this.buttonAnnotationPiece.Click += new System.EventHandler(this.buttonAnnotationPiece_Click);
            // 
            // PieceAnnotationTable
            // 
            resources.ApplyResources(this.PieceAnnotationTable, "PieceAnnotationTable");
            this.PieceAnnotationTable.Name = "PieceAnnotationTable";
            this.toolTipDXFOut.SetToolTip(this.PieceAnnotationTable, resources.GetString("PieceAnnotationTable.ToolTip"));
            this.PieceAnnotationTable.Validating += new System.ComponentModel.CancelEventHandler(this.PieceAnnotationTable_Validating);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonAnnotationMarker);
            this.groupBox2.Controls.Add(this.MarkerAnnotationTable);
            this.groupBox2.Controls.Add(this.buttonPlotParameterMarker);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.MarkerPlotParameter);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.MarkerCharSize);
            this.groupBox2.Controls.Add(this.labelMarkerUnit);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // buttonAnnotationMarker
            // 
            resources.ApplyResources(this.buttonAnnotationMarker, "buttonAnnotationMarker");
            this.buttonAnnotationMarker.Name = "buttonAnnotationMarker";
            this.buttonAnnotationMarker.UseVisualStyleBackColor = true;
            this.buttonAnnotationMarker.Click += new System.EventHandler(this.buttonAnnotationMarker_Click);
            // 
            // MarkerAnnotationTable
            // 
            resources.ApplyResources(this.MarkerAnnotationTable, "MarkerAnnotationTable");
            this.MarkerAnnotationTable.Name = "MarkerAnnotationTable";
            this.toolTipDXFOut.SetToolTip(this.MarkerAnnotationTable, resources.GetString("MarkerAnnotationTable.ToolTip"));
            this.MarkerAnnotationTable.Validating += new System.ComponentModel.CancelEventHandler(this.MarkerAnnotationTable_Validating);
            // 
            // buttonPlotParameterMarker
            // 
            resources.ApplyResources(this.buttonPlotParameterMarker, "buttonPlotParameterMarker");
            this.buttonPlotParameterMarker.Name = "buttonPlotParameterMarker";
            this.buttonPlotParameterMarker.UseVisualStyleBackColor = true;
            this.buttonPlotParameterMarker.Click += new System.EventHandler(this.buttonPlotParameterMarker_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // MarkerPlotParameter
            // 
            resources.ApplyResources(this.MarkerPlotParameter, "MarkerPlotParameter");
            this.MarkerPlotParameter.Name = "MarkerPlotParameter";
            this.MarkerPlotParameter.Validating += new System.ComponentModel.CancelEventHandler(this.MarkerPlotParameter_Validating);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // MarkerCharSize
            // 
            resources.ApplyResources(this.MarkerCharSize, "MarkerCharSize");
            this.MarkerCharSize.Name = "MarkerCharSize";
            this.MarkerCharSize.Validating += new System.ComponentModel.CancelEventHandler(this.MarkerCharSize_Validating);
            // 
            // labelMarkerUnit
            // 
            resources.ApplyResources(this.labelMarkerUnit, "labelMarkerUnit");
            this.labelMarkerUnit.Name = "labelMarkerUnit";
            // 
            // errorProviderDXFOut
            // 
            this.errorProviderDXFOut.ContainerControl = this;
            // 
            // RestoreDefaults
            // 
            resources.ApplyResources(this.RestoreDefaults, "RestoreDefaults");
            this.RestoreDefaults.Name = "RestoreDefaults";
            this.RestoreDefaults.UseVisualStyleBackColor = true;
            this.RestoreDefaults.Click += new System.EventHandler(this.RestoreDefaults_Click);
            // 
            // DXF_OUT_Export
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.RestoreDefaults);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.PieceNotation);
            this.Controls.Add(this.label4);
            this.Name = "DXF_OUT_Export";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderDXFOut)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
