/*
 * Shows the results of a conversion as a collapsible tree in a read-only DataGrid, with a message
 * list, per-type counts and a report export. Each constructor builds a results DataTable from its
 * own source: a report string for export, a log report for import, or a table that is passed in.
 * It hands that table to Init, which stores it in tableResults, builds the DataNode roots, binds
 * the grid through a filtered DataView and fills the count labels. Clicking a first-column cell
 * toggles that node and refills the message list. Hovering sets a tooltip, the report button
 * writes the sorted table to a file and opens it, and a timer resizes the columns once after
 * start-up.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data;
using Talnonex.Utils;
using Talnonex.ConversionUtility.DataTypes;
using Talnonex.AccuMarkUtils;
using Talnonex.ConversionInterfaces;
using Talnonex.ConversionInterfaces.DataTypes;
using Talnonex.RegistryKit;
using Talnonex.WorkerLibrary;
using Talnonex.Grid;
using Talnonex.GUILibrary;

namespace Talnonex.GUILibrary
{
    /// <summary>
    /// In every constructor, window placement is saved and restored through m_windowState, which is
    /// given this form as Parent and DCULogRegistryPath as its registry location.
    /// </summary>
    public class ShowDCULog : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Image strip shared by three users: the first grid column, the error and warning column
        /// headers, and the list view's small icons. Indexes into it come from the imageIndex
        /// column, from AMUtils and from the numbers set in GetCollapsedImageIndexForRow.
        /// </summary>
        private System.Windows.Forms.ImageList imageListTree;
        /// <summary>
        /// Required member - not located on form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonReportLogResults;
        protected System.Windows.Forms.GroupBox m_separator;
        private Talnonex.Grid.exDataGridResizable dataGridShowResults;
        private System.Windows.Forms.SplitContainer splitContainerLog;
        protected System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Wired to the same CheckedChanged handler as ShowMsgsInTree, so either checkbox sets
        /// ShowMessagesUp and rebuilds the view.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.GroupBox ResultsGroupBox;
        private System.Windows.Forms.Label markerLabel;
        private System.Windows.Forms.Label ruletableLabel;
        private System.Windows.Forms.Label piecesLabel;
        private System.Windows.Forms.Label convertedCountLabel;
        private System.Windows.Forms.Label totalCountLabel;
        private System.Windows.Forms.Label modelsLabel;
        private System.Windows.Forms.Label labelModelsTotal;
        private System.Windows.Forms.Label labelMarkersTotal;
        private System.Windows.Forms.Label labelRulesTotal;
        private System.Windows.Forms.Label labelPiecesTotal;
        private System.Windows.Forms.Label labelMarkersConvert;
        private System.Windows.Forms.Label labelRulesConvert;
        private System.Windows.Forms.Label labelPiecesConvert;
        private System.Windows.Forms.Label labelModelsConvert;
        private System.Windows.Forms.Label labelDigitizeConvert;
        private System.Windows.Forms.Label labelDigitizeTotal;
        private System.Windows.Forms.Label digitizeLabel;
        /// <summary>
        /// Enabled at design time with a 2000 ms interval; its handler turns it off on the first
        /// tick, so it fires only once.
        /// </summary>
        private System.Windows.Forms.Timer RefreshTimer;

        /// <summary>
        /// Disposes the components owned by the designer container, such as the image list, the
        /// grid and the timer, before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated: sizes, positions and texts come from the form's resource file
        /// through ApplyResources. The Suspend/ResumeLayout pairs make layout run once after all
        /// properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowDCULog));
            this.imageListTree = new System.Windows.Forms.ImageList(this.components);
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonReportLogResults = new System.Windows.Forms.Button();
            this.m_separator = new System.Windows.Forms.GroupBox();
            this.listViewResults = new System.Windows.Forms.ListView();
            this.Message = new System.Windows.Forms.ColumnHeader();
            this.ShowMsgsInTree = new System.Windows.Forms.CheckBox();
            this.splitContainerLog = new System.Windows.Forms.SplitContainer();
            this.dataGridShowResults = new Talnonex.Grid.exDataGridResizable(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.ResultsGroupBox = new System.Windows.Forms.GroupBox();
            this.labelDigitizeConvert = new System.Windows.Forms.Label();
            this.labelMarkersConvert = new System.Windows.Forms.Label();
            this.labelDigitizeTotal = new System.Windows.Forms.Label();
            this.labelMarkersTotal = new System.Windows.Forms.Label();
            this.labelRulesConvert = new System.Windows.Forms.Label();
            this.labelRulesTotal = new System.Windows.Forms.Label();
            this.labelPiecesConvert = new System.Windows.Forms.Label();
            this.labelPiecesTotal = new System.Windows.Forms.Label();
            this.labelModelsConvert = new System.Windows.Forms.Label();
            this.labelModelsTotal = new System.Windows.Forms.Label();
            this.digitizeLabel = new System.Windows.Forms.Label();
            this.markerLabel = new System.Windows.Forms.Label();
            this.ruletableLabel = new System.Windows.Forms.Label();
            this.piecesLabel = new System.Windows.Forms.Label();
            this.convertedCountLabel = new System.Windows.Forms.Label();
            this.totalCountLabel = new System.Windows.Forms.Label();
            this.modelsLabel = new System.Windows.Forms.Label();
            this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
            this.splitContainerLog.Panel1.SuspendLayout();
            this.splitContainerLog.Panel2.SuspendLayout();
            this.splitContainerLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridShowResults)).BeginInit();
            this.ResultsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageListTree
            // 
            this.imageListTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTree.ImageStream")));
            this.imageListTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTree.Images.SetKeyName(0, "");
            this.imageListTree.Images.SetKeyName(1, "");
            this.imageListTree.Images.SetKeyName(2, "");
            this.imageListTree.Images.SetKeyName(3, "");
            this.imageListTree.Images.SetKeyName(4, "");
            this.imageListTree.Images.SetKeyName(5, "");
            this.imageListTree.Images.SetKeyName(6, "");
            this.imageListTree.Images.SetKeyName(7, "");
            this.imageListTree.Images.SetKeyName(8, "");
            this.imageListTree.Images.SetKeyName(9, "");
            this.imageListTree.Images.SetKeyName(10, "");
            this.imageListTree.Images.SetKeyName(11, "");
            this.imageListTree.Images.SetKeyName(12, "");
            this.imageListTree.Images.SetKeyName(13, "");
            this.imageListTree.Images.SetKeyName(14, "");
            this.imageListTree.Images.SetKeyName(15, "");
            this.imageListTree.Images.SetKeyName(16, "");
            this.imageListTree.Images.SetKeyName(17, "");
            this.imageListTree.Images.SetKeyName(18, "");
            this.imageListTree.Images.SetKeyName(19, "");
            this.imageListTree.Images.SetKeyName(20, "");
            this.imageListTree.Images.SetKeyName(21, "");
            this.imageListTree.Images.SetKeyName(22, "");
            this.imageListTree.Images.SetKeyName(23, "");
            this.imageListTree.Images.SetKeyName(24, "");
            this.imageListTree.Images.SetKeyName(25, "");
            this.imageListTree.Images.SetKeyName(26, "");
            this.imageListTree.Images.SetKeyName(27, "");
            this.imageListTree.Images.SetKeyName(28, "");
            this.imageListTree.Images.SetKeyName(29, "");
            this.imageListTree.Images.SetKeyName(30, "");
            this.imageListTree.Images.SetKeyName(31, "");
            this.imageListTree.Images.SetKeyName(32, "");
            this.imageListTree.Images.SetKeyName(33, "");
            this.imageListTree.Images.SetKeyName(34, "");
            this.imageListTree.Images.SetKeyName(35, "");
            this.imageListTree.Images.SetKeyName(36, "");
            this.imageListTree.Images.SetKeyName(37, "");
            this.imageListTree.Images.SetKeyName(38, "");
            this.imageListTree.Images.SetKeyName(39, "");
            this.imageListTree.Images.SetKeyName(40, "");
            this.imageListTree.Images.SetKeyName(41, "");
            this.imageListTree.Images.SetKeyName(42, "");
            this.imageListTree.Images.SetKeyName(43, "");
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonReportLogResults
            // 
            resources.ApplyResources(this.buttonReportLogResults, "buttonReportLogResults");
            this.buttonReportLogResults.Name = "buttonReportLogResults";
            this.buttonReportLogResults.UseVisualStyleBackColor = true;
            this.buttonReportLogResults.Click += new System.EventHandler(this.buttonReportLogResults_Click);
            // 
            // m_separator
            // 
            resources.ApplyResources(this.m_separator, "m_separator");
            this.m_separator.Name = "m_separator";
            this.m_separator.TabStop = false;
            // 
            // listViewResults
            // 
            resources.ApplyResources(this.listViewResults, "listViewResults");
            this.listViewResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Message});
            this.listViewResults.Name = "listViewResults";
            this.listViewResults.SmallImageList = this.imageListTree;
            this.listViewResults.UseCompatibleStateImageBehavior = false;
            this.listViewResults.View = System.Windows.Forms.View.Details;
            // 
            // Message
            // 
            resources.ApplyResources(this.Message, "Message");
            // 
            // ShowMsgsInTree
            // 
            resources.ApplyResources(this.ShowMsgsInTree, "ShowMsgsInTree");
            this.ShowMsgsInTree.Name = "ShowMsgsInTree";
            this.ShowMsgsInTree.UseVisualStyleBackColor = true;
            this.ShowMsgsInTree.CheckedChanged += new System.EventHandler(this.ShowMsgsInTree_CheckedChanged);
            // 
            // splitContainerLog
            // 
            resources.ApplyResources(this.splitContainerLog, "splitContainerLog");
            this.splitContainerLog.Name = "splitContainerLog";
            // 
            // splitContainerLog.Panel1
            // 
            this.splitContainerLog.Panel1.Controls.Add(this.dataGridShowResults);
            // 
            // splitContainerLog.Panel2
            // 
            this.splitContainerLog.Panel2.Controls.Add(this.listViewResults);
            // 
            // dataGridShowResults
            // 
            this.dataGridShowResults.AllowSorting = false;
            resources.ApplyResources(this.dataGridShowResults, "dataGridShowResults");
            this.dataGridShowResults.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridShowResults.CaptionVisible = false;
            this.dataGridShowResults.DataMember = "";
            this.dataGridShowResults.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridShowResults.Name = "dataGridShowResults";
            this.dataGridShowResults.ReadOnly = true;
            this.dataGridShowResults.RowHeadersVisible = false;
            this.dataGridShowResults.RowHeaderWidth = 0;
            this.dataGridShowResults.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridShowResults_MouseClick);
            this.dataGridShowResults.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridShowResults_MouseUp);
            this.dataGridShowResults.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridShowResults_MouseDown);
            this.dataGridShowResults.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dataGridShowResults_MouseMove);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.ShowMsgsInTree_CheckedChanged);
            // 
            // ResultsGroupBox
            // 
            resources.ApplyResources(this.ResultsGroupBox, "ResultsGroupBox");
            this.ResultsGroupBox.Controls.Add(this.labelDigitizeConvert);
            this.ResultsGroupBox.Controls.Add(this.labelMarkersConvert);
            this.ResultsGroupBox.Controls.Add(this.labelDigitizeTotal);
            this.ResultsGroupBox.Controls.Add(this.labelMarkersTotal);
            this.ResultsGroupBox.Controls.Add(this.labelRulesConvert);
            this.ResultsGroupBox.Controls.Add(this.labelRulesTotal);
            this.ResultsGroupBox.Controls.Add(this.labelPiecesConvert);
            this.ResultsGroupBox.Controls.Add(this.labelPiecesTotal);
            this.ResultsGroupBox.Controls.Add(this.labelModelsConvert);
            this.ResultsGroupBox.Controls.Add(this.labelModelsTotal);
            this.ResultsGroupBox.Controls.Add(this.digitizeLabel);
            this.ResultsGroupBox.Controls.Add(this.markerLabel);
            this.ResultsGroupBox.Controls.Add(this.ruletableLabel);
            this.ResultsGroupBox.Controls.Add(this.piecesLabel);
            this.ResultsGroupBox.Controls.Add(this.convertedCountLabel);
            this.ResultsGroupBox.Controls.Add(this.totalCountLabel);
            this.ResultsGroupBox.Controls.Add(this.modelsLabel);
            this.ResultsGroupBox.Name = "ResultsGroupBox";
            this.ResultsGroupBox.TabStop = false;
            // 
            // labelDigitizeConvert
            // 
            resources.ApplyResources(this.labelDigitizeConvert, "labelDigitizeConvert");
            this.labelDigitizeConvert.Name = "labelDigitizeConvert";
            // 
            // labelMarkersConvert
            // 
            resources.ApplyResources(this.labelMarkersConvert, "labelMarkersConvert");
            this.labelMarkersConvert.Name = "labelMarkersConvert";
            // 
            // labelDigitizeTotal
            // 
            resources.ApplyResources(this.labelDigitizeTotal, "labelDigitizeTotal");
            this.labelDigitizeTotal.Name = "labelDigitizeTotal";
            // 
            // labelMarkersTotal
            // 
            resources.ApplyResources(this.labelMarkersTotal, "labelMarkersTotal");
            this.labelMarkersTotal.Name = "labelMarkersTotal";
            // 
            // labelRulesConvert
            // 
            resources.ApplyResources(this.labelRulesConvert, "labelRulesConvert");
            this.labelRulesConvert.Name = "labelRulesConvert";
            // 
            // labelRulesTotal
            // 
            resources.ApplyResources(this.labelRulesTotal, "labelRulesTotal");
            this.labelRulesTotal.Name = "labelRulesTotal";
            // 
            // labelPiecesConvert
            // 
            resources.ApplyResources(this.labelPiecesConvert, "labelPiecesConvert");
            this.labelPiecesConvert.Name = "labelPiecesConvert";
            // 
            // labelPiecesTotal
            // 
            resources.ApplyResources(this.labelPiecesTotal, "labelPiecesTotal");
            this.labelPiecesTotal.Name = "labelPiecesTotal";
            // 
            // labelModelsConvert
            // 
            resources.ApplyResources(this.labelModelsConvert, "labelModelsConvert");
            this.labelModelsConvert.Name = "labelModelsConvert";
            // 
            // labelModelsTotal
            // 
            resources.ApplyResources(this.labelModelsTotal, "labelModelsTotal");
            this.labelModelsTotal.Name = "labelModelsTotal";
            // 
            // digitizeLabel
            // 
            resources.ApplyResources(this.digitizeLabel, "digitizeLabel");
            this.digitizeLabel.Name = "digitizeLabel";
            // 
            // markerLabel
            // 
            resources.ApplyResources(this.markerLabel, "markerLabel");
            this.markerLabel.Name = "markerLabel";
            // 
            // ruletableLabel
            // 
            resources.ApplyResources(this.ruletableLabel, "ruletableLabel");
            this.ruletableLabel.Name = "ruletableLabel";
            // 
            // piecesLabel
            // 
            resources.ApplyResources(this.piecesLabel, "piecesLabel");
            this.piecesLabel.Name = "piecesLabel";
            // 
            // convertedCountLabel
            // 
            resources.ApplyResources(this.convertedCountLabel, "convertedCountLabel");
            this.convertedCountLabel.Name = "convertedCountLabel";
            // 
            // totalCountLabel
            // 
            resources.ApplyResources(this.totalCountLabel, "totalCountLabel");
            this.totalCountLabel.Name = "totalCountLabel";
            // 
            // modelsLabel
            // 
            resources.ApplyResources(this.modelsLabel, "modelsLabel");
            this.modelsLabel.Name = "modelsLabel";
            // 
            // RefreshTimer
            // 
            this.RefreshTimer.Enabled = true;
            this.RefreshTimer.Interval = 2000;
            this.RefreshTimer.Tick += new System.EventHandler(this.RefreshTimer_Tick);
            // 
            // ShowDCULog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ResultsGroupBox);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.ShowMsgsInTree);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_separator);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonReportLogResults);
            this.Controls.Add(this.splitContainerLog);
            this.Name = "ShowDCULog";
            this.splitContainerLog.Panel1.ResumeLayout(false);
            this.splitContainerLog.Panel2.ResumeLayout(false);
            this.splitContainerLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridShowResults)).EndInit();
            this.ResultsGroupBox.ResumeLayout(false);
            this.ResultsGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion  //  Windows Form Designer generated code.

        /// <summary>
        /// Sets the title on the dialog.
        /// </summary>
        public string Title { set {Text = value;} }

        /// <summary>
        /// The save dialog lists XMLSaveFileDlgFilter first, so FilterIndex 1 means XML and any
        /// other index means CSV.
        /// </summary>
        private const string CSVSaveFileDlgFilter = "CSV (Comma delimited) (*.csv)|*.csv";
        private const string XMLSaveFileDlgFilter = "Excel XML Spreadsheet 2003 (*.xml)|*.xml";

        /// <summary>
        /// Appended to the export folder path, which is why it starts with a backslash; the
        /// extension (.xml or .csv) is added when the report is written.
        /// </summary>
        private const string tmpLogName = "\\DCUReportLog";
        /// <summary>
        /// Rebuilt by CreateDataGrid over tableResults with the filter Visible = true, sorted by
        /// nodeOrder, so rows appear or vanish as their Visible value changes.
        /// </summary>
        private System.Data.DataView dataView;																// Data view to display the table
        private System.Data.DataTable tableResults;              // Table containing the data to view
        /// <summary>
        /// Rebuilt on every Init from tableResults; the ShowMessagesUp flag at that moment is
        /// passed to the load.
        /// </summary>
        private DataNode[] roots;                               // Root nodes
        private System.Windows.Forms.ListView listViewResults;
        private System.Windows.Forms.CheckBox ShowMsgsInTree;
        private System.Windows.Forms.ColumnHeader Message;
        /// <summary>
        /// Grid row whose tooltip is currently set; -1 means none. Mouse moves within the same row
        /// skip rebuilding the tooltip.
        /// </summary>
        private int hitRow;
        private System.Windows.Forms.ToolTip logToolTip;
        /// <summary>
        /// False keeps the lower split panel open, and clicks fill listViewResults with messages.
        /// True collapses that panel and goes to DataNode.loadRoots when the tree is rebuilt.
        /// </summary>
        private bool ShowMessagesUp;
        private PersistWindowState m_windowState;
        private const string DCULogRegistryPath = "Software\\Talnonex\\ShowDCULog";

        /// <summary>
        /// Export path. A null or empty report returns before InitializeComponent runs, so the form
        /// has none of its controls.
        /// </summary>
        public ShowDCULog(string report, int typeOfConversion)
        {
            if (string.IsNullOrEmpty(report))
            {
                base.Close();
                return;
            }
            // The integer code is cast to the export enum for Worker.Initialize, but the raw
            // integer is also passed to the report parser below.
            ExportOperationTypes toc = (ExportOperationTypes)typeOfConversion;

            Application.EnableVisualStyles();
            Application.DoEvents();
            InitializeComponent();
            ShowMessagesUp = false;
            m_windowState = new PersistWindowState();
            m_windowState.Parent = this;
            m_windowState.RegistryPath = DCULogRegistryPath;

            // Empty table with the result schema; GetLogData adds one row per log entry.
            DataTable table = DataTypes.CreateResultTable();

            LogReport logReport = Worker.Initialize(toc);

            List<string> cache = new List<string>();
            // This call fills logReport from the report string. logReport.Refresh must then run
            // before wrapping it, so that GetLogData reads the filled data.
            ConversionInterfaces.PCW.CreateReportResultTableFromString(report, logReport, typeOfConversion, ref cache, false);

            logReport.Refresh();
            _NETLogReport log = new _NETLogReport(logReport);

            // Fills the table from the wrapped log, tagging the rows as export.
            Worker.GetLogData(log, table, String.Empty, 0, null, false, 0, ConvertDirection.cdExport);

            // An empty table closes the form instead of building the view. When there is data,
            // only the first row's ConvertDirection records the direction.
            if ((table != null) && (table.Rows.Count > 0))
            {
                table.Rows[0]["ConvertDirection"] = ConvertDirection.cdExport;
                Init(table);
            }
            else
            {
                base.Close();
            }
            // The title is set on both paths, including after Close.
            this.Title = Talnonex.Properties.Resource.ExportResults;
        }

        /// <summary>
        /// Import path: reads the items directly from the log report, without parsing a string or
        /// calling Refresh.
        /// </summary>
        public ShowDCULog(_NET_LogReport logReport)
        {
            Application.EnableVisualStyles();
            Application.DoEvents();
            InitializeComponent();
            ShowMessagesUp = false;

            // Create the window save/restore object, set the parent form, registry path.
            m_windowState = new PersistWindowState();
            m_windowState.Parent = this;
            m_windowState.RegistryPath = DCULogRegistryPath;

            DataTable table = DataTypes.CreateResultTable();

            // itemCount tells GetLogImportData how many entries of logItems to read into the
            // table.
            Worker.GetLogImportData(logReport.logItems, logReport.itemCount, table, String.Empty, 0, null, false, 0);

            // Same rule as the export path: no rows, no view.
            if ((table != null) && (table.Rows.Count > 0))	// if there is no data in the table abort
            {
                table.Rows[0]["ConvertDirection"] = ConvertDirection.cdImport;
                Init(table);
            }
            else
            {
                base.Close();
            }
            this.Title = Talnonex.Properties.Resource.ImportResults;
        }

        /// <summary>
        /// Takes an already built result table and does not call EnableVisualStyles or DoEvents. A
        /// null or empty table makes Init return before binding the grid, so the grid stays empty
        /// and the labels keep their designer texts.
        /// </summary>
        public ShowDCULog(DataTable ResultsTable)
        {
            InitializeComponent();
            ShowMessagesUp = false;

            // Create the window save/restore object, set the parent form, registry path.
            m_windowState = new PersistWindowState();
            m_windowState.Parent = this;
            m_windowState.RegistryPath = DCULogRegistryPath;

            Init(ResultsTable);
            this.Title = Talnonex.Properties.Resource.ImportResults;
        }

        /// <summary>
        /// Also called again from the checkbox handler, so every step here must tolerate a second
        /// run. It disposes and recreates the tooltip, resets hitRow, and rebuilds the roots and
        /// the grid binding.
        /// </summary>
        private void Init(DataTable ResultsTable)
        {
            hitRow = -1;
            if (logToolTip != null)
                logToolTip.Dispose();
            logToolTip = new ToolTip();
            logToolTip.InitialDelay = 300;

            // Keep the results table
            if ((ResultsTable != null) && (ResultsTable.Rows.Count > 0))
            {
                // With a null or empty table the method returns here, leaving any earlier
                // tableResults and grid binding as they were.
                tableResults = ResultsTable;
            }
            else
                return;

            // Load Root Nodes
            roots = DataNode.loadRoots(tableResults, ShowMessagesUp);

            CreateDataGrid();

            // One pair per item type: the number of rows meant to be saved, and how many of those
            // were saved successfully.
            int totalStyleCount, convertedOkStyleCount,
                totalModelCount, convertedOkModelCount,
                totalPieceCount, convertedOkPieceCount,
                totalRuleCount, convertedOkRuleCount,
                totalTalnonexMResult, convertedOkTalnonexMResult;

            // Style counts feed the marker labels, and TalnonexFormat counts feed the digitize
            // labels, as the label assignments below show.
            GetConversionCounts(out totalStyleCount, out convertedOkStyleCount, ItemTypes.Style);
            GetConversionCounts(out totalModelCount, out convertedOkModelCount, ItemTypes.Model);
            GetConversionCounts(out totalPieceCount, out convertedOkPieceCount, ItemTypes.Piece);
            GetConversionCounts(out totalRuleCount, out convertedOkRuleCount, ItemTypes.RuleTable);
            GetConversionCounts(out totalTalnonexMResult, out convertedOkTalnonexMResult, ItemTypes.TalnonexFormat);


            labelModelsTotal.Text = totalModelCount.ToString();
            labelModelsConvert.Text = convertedOkModelCount.ToString();
            labelPiecesTotal.Text = totalPieceCount.ToString();
            labelPiecesConvert.Text = convertedOkPieceCount.ToString();
            labelRulesTotal.Text = totalRuleCount.ToString();
            labelRulesConvert.Text = convertedOkRuleCount.ToString();
            labelMarkersTotal.Text = totalStyleCount.ToString();
            labelMarkersConvert.Text = convertedOkStyleCount.ToString();
            this.labelDigitizeTotal.Text = totalTalnonexMResult.ToString();
            this.labelDigitizeConvert.Text = convertedOkTalnonexMResult.ToString();


            //Setup panel defaults
            this.splitContainerLog.Panel1MinSize = 10;
            this.splitContainerLog.Panel2MinSize = 10;

            // Message-list mode shows the lower pane with a normal 4 px splitter. Otherwise the
            // pane is collapsed and the splitter narrowed to 1 px.
            if (ShowMessagesUp == false)
            {
                this.splitContainerLog.SplitterWidth = 4;
                this.splitContainerLog.Panel2Collapsed = false;
            }
            else
            {
                this.splitContainerLog.SplitterWidth = 1;
                this.splitContainerLog.Panel2Collapsed = true;
            }
        }

        /// <summary>
        /// Counts rows with DataTable.Select. The total uses "(ItemType = n) and (SupposedToSave =
        /// true)", and the success count adds a match of Saved against the SavedOk resource text.
        /// So the success count never exceeds the total. For example, 5 rows meant to be saved with
        /// 3 saved OK gives total 5 and converted 3.
        /// </summary>
        private void GetConversionCounts(out int totalCount, out int convertedOkCount, ItemTypes itemType)
        {
            string selectExpr = "(ItemType = " + (int)itemType + ") and (SupposedToSave = true)";
            string convertedOkSelectExpr = selectExpr + " and (Saved = '" + Talnonex.Properties.Resource.SavedOk + "')";

            DataRow[] rows = tableResults.Select(convertedOkSelectExpr);
            DataRow[] totalRows = tableResults.Select(selectExpr);

            convertedOkCount = rows.Length;
            totalCount = totalRows.Length;
        }

        /// <summary>
        /// Builds the one table style for the grid. The DataGrid applies a style only when
        /// MappingName matches the bound table's name, so the results table must be named "Result".
        /// Each named column must exist in tableResults, or the ColumnName lookups throw
        /// NullReferenceException.
        /// </summary>
        private void CreateDataGrid()
        {

            //create new datagrid table style
            DataGridTableStyle tableStyleResults = new DataGridTableStyle();

            //choose mapping name
            tableStyleResults.MappingName = "Result";

            //creation new column using custom classes
            DataGridIconTextColumn column1 = new DataGridIconTextColumn(this.imageListTree, GetCollapsedImageIndexForRow);
            column1.HeaderText = Talnonex.Properties.Resource.DescriptionHeader;
            column1.MappingName = tableResults.Columns["Root"].ColumnName;
            column1.ReadOnly = true;
            column1.Width = 607;
            tableStyleResults.GridColumnStyles.Add(column1);

            // Width-0 columns are hidden but still part of the style, so code can read their
            // values by grid column index.
            DataGridTextBoxColumn columnResult = new DataGridTextBoxColumn();
            columnResult.HeaderText = "result";
            columnResult.MappingName = "result";
            columnResult.Width = 0;
            tableStyleResults.GridColumnStyles.Add(columnResult);

            DataGridTextBoxColumn column2 = new DataGridTextBoxColumn();
            column2.HeaderText = Talnonex.Properties.Resource.SavedHeader;
            column2.MappingName = "Saved";
            column2.Width = 60;
            tableStyleResults.GridColumnStyles.Add(column2);

            // The error and warning images of imageListTree are taken by position.
            DataGridTextBoxColumnWithIconHeader column3 = new DataGridTextBoxColumnWithIconHeader(Talnonex.Properties.Resource.ErrorsHeader, imageListTree.Images[AMUtils.ErrorImage]);
            column3.MappingName = "errors";
            column3.Width = 60;
            tableStyleResults.GridColumnStyles.Add(column3);

            DataGridTextBoxColumnWithIconHeader column4 = new DataGridTextBoxColumnWithIconHeader(Talnonex.Properties.Resource.WarningsHeader, imageListTree.Images[AMUtils.WarningImage]);
            column4.MappingName = "warnings";
            column4.Width = 60;
            tableStyleResults.GridColumnStyles.Add(column4);

            DataGridTextBoxColumn column5 = new DataGridTextBoxColumn();
            column5.HeaderText = "Expanded";
            column5.MappingName = "Expanded";
            column5.Width = 0;
            tableStyleResults.GridColumnStyles.Add(column5);

            DataGridTextBoxColumn column6 = new DataGridTextBoxColumn();
            column6.HeaderText = "Level";
            column6.MappingName = "Level";
            column6.Width = 0;
            tableStyleResults.GridColumnStyles.Add(column6);

            DataGridTextBoxColumn column7 = new DataGridTextBoxColumn();
            column7.HeaderText = tableResults.Columns["fileWithoutExtension"].ColumnName;
            column7.MappingName = tableResults.Columns["fileWithoutExtension"].ColumnName;
            column7.Width = 0;
            tableStyleResults.GridColumnStyles.Add(column7);

            DataGridTextBoxColumn column8 = new DataGridTextBoxColumn();
            column8.HeaderText = tableResults.Columns["filterText"].ColumnName;
            column8.MappingName = tableResults.Columns["filterText"].ColumnName;
            column8.Width = 0;
            tableStyleResults.GridColumnStyles.Add(column8);

            DataGridTextBoxColumn column9 = new DataGridTextBoxColumn();
            column9.HeaderText = tableResults.Columns["fullPath"].ColumnName;
            column9.MappingName = tableResults.Columns["fullPath"].ColumnName;
            column9.Width = 0;
            tableStyleResults.GridColumnStyles.Add(column9);

            DataGridTextBoxColumn column10 = new DataGridTextBoxColumn();
            column10.HeaderText = tableResults.Columns["Destination"].ColumnName;
            column10.MappingName = tableResults.Columns["Destination"].ColumnName;
            column10.Width = 0;
            tableStyleResults.GridColumnStyles.Add(column10);


            DataGridTextBoxColumn column11 = new DataGridTextBoxColumn();
            column11.HeaderText = tableResults.Columns["message"].ColumnName;
            column11.MappingName = tableResults.Columns["message"].ColumnName;
            column11.Width = 0;
            tableStyleResults.GridColumnStyles.Add(column11);

            DataGridTextBoxColumn column12 = new DataGridTextBoxColumn();
            column12.HeaderText = tableResults.Columns["ParentID"].ColumnName;
            column12.MappingName = tableResults.Columns["ParentID"].ColumnName;
            column12.Width = 0;
            tableStyleResults.GridColumnStyles.Add(column12);

            DataGridTextBoxColumn column13 = new DataGridTextBoxColumn();
            column13.HeaderText = tableResults.Columns["ID"].ColumnName;
            column13.MappingName = tableResults.Columns["ID"].ColumnName;
            column13.Width = 0;
            tableStyleResults.GridColumnStyles.Add(column13);

            DataGridTextBoxColumn column14 = new DataGridTextBoxColumn();
            column14.HeaderText = tableResults.Columns["itemType"].ColumnName;
            column14.MappingName = tableResults.Columns["itemType"].ColumnName;
            column14.Width = 0;
            tableStyleResults.GridColumnStyles.Add(column14);

            DataGridTextBoxColumn column15 = new DataGridTextBoxColumn();
            column15.HeaderText = tableResults.Columns["Status"].ColumnName;
            column15.MappingName = tableResults.Columns["Status"].ColumnName;
            column15.Width = 0;
            tableStyleResults.GridColumnStyles.Add(column15);

            DataGridTextBoxColumn column16 = new DataGridTextBoxColumn();
            column16.HeaderText = tableResults.Columns["LastItem"].ColumnName;
            column16.MappingName = tableResults.Columns["LastItem"].ColumnName;
            column16.Width = 0;
            tableStyleResults.GridColumnStyles.Add(column16);

            DataGridTextBoxColumn column17 = new DataGridTextBoxColumn();
            column17.HeaderText = tableResults.Columns["imageIndex"].ColumnName;
            column17.MappingName = tableResults.Columns["imageIndex"].ColumnName;
            column17.Width = 0;
            tableStyleResults.GridColumnStyles.Add(column17);

            tableStyleResults.PreferredRowHeight = 20;
            // Setting the grid-line colour to the grid background hides the lines between cells.
            tableStyleResults.GridLineColor = dataGridShowResults.BackColor;
            tableStyleResults.AllowSorting = false;

            dataGridShowResults.TableStyles.Clear();
            dataGridShowResults.TableStyles.Add(tableStyleResults);



            // CurrentRows excludes deleted rows, and the three Allow flags make the view
            // read-only.
            dataView = new DataView(tableResults, "Visible = true", String.Empty, DataViewRowState.CurrentRows);
            dataView.AllowDelete = false;
            dataView.AllowEdit = false;
            dataView.AllowNew = false;
            dataView.Sort = "nodeOrder";


            // Binding to the view rather than the table is what applies the Visible filter and the
            // nodeOrder sort.
            dataGridShowResults.DataSource = dataView;

            dataGridShowResults.ResizeColumns();
            dataGridShowResults.Refresh();

            // Set header for first column (messages header)
            if (listViewResults.Columns.Count > 0)
                listViewResults.Columns[0].Text = Talnonex.Properties.Resource.Message;
        }

        //Custom function used to get a collapsed image index of on the tree diagram colum.
        public int[] GetCollapsedImageIndexForRow(int row)
        {
            // row is a position in the filtered, sorted grid, not in tableResults.
            int[] imageIndexes = new int[3];
            // Grid column indexes follow DataGridResultsColumns, the order in which CreateDataGrid
            // adds the column styles. Adding, removing or reordering a column there shifts them.
            if (Convert.ToBoolean(dataGridShowResults[row, (int)DataGridResultsColumns.Expanded]))
                imageIndexes[(int)IconColumnType.Expanded] = 1;
            else
                imageIndexes[(int)IconColumnType.Expanded] = 0;
            imageIndexes[(int)IconColumnType.Level] = Convert.ToInt16(dataGridShowResults[row, (int)DataGridResultsColumns.Level]);
            imageIndexes[(int)IconColumnType.Result] = Convert.ToInt16(dataGridShowResults[row, (int)DataGridResultsColumns.ImageIndex]);

            if (Convert.ToBoolean(dataGridShowResults[row, (int)DataGridResultsColumns.LastItem]))
                imageIndexes[(int)IconColumnType.Expanded] = 6;
            return imageIndexes;
        }

        /// <summary>
        /// Takes the hit position from Cursor.Position instead of the event arguments. It reacts
        /// only to a cell in the first column.
        /// </summary>
        private void dataGridShowResults_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //get mouse position relative to control
            Point pt = dataGridShowResults.PointToClient(Cursor.Position);
            DataGrid.HitTestInfo hti = dataGridShowResults.HitTest(pt);

            // The clicked row's ID is found in the full table, not the view, so its node is
            // reached even though the view hides some rows. Convert.ToInt16 throws
            // OverflowException for an ID above 32767.
            if ((hti.Type == DataGrid.HitTestType.Cell) && (hti.Column == 0))
            {
                //find the rows in the table with the matching index
                string selectExpr = "ID = " + Convert.ToInt16(dataGridShowResults[hti.Row, (int)DataGridResultsColumns.ID]);
                DataRow[] rows = tableResults.Select(selectExpr);
                foreach (DataRow row in rows)
                {
                    DataNode dn = row["node"] as DataNode;
                    if (dn != null)
                    {
                        dn.Toggle();		// Toggle the collapsed/expanded state
                        // In message-list mode the list is cleared and refilled with only the
                        // direct children of type FromBackLogMessage. Their icons are picked by
                        // AMUtils from item type and status, so deeper descendants do not appear.
                        if (!ShowMessagesUp)
                        {
                            listViewResults.Items.Clear();
                            foreach (DataNode ds in dn.Children)
                            {
                                if (Convert.ToInt16(ds.Row["ItemType"]) == (int)ItemTypes.FromBackLogMessage)
                                    listViewResults.Items.Add(Convert.ToString(ds.Row["Root"]), AMUtils.GetImageIndex((ItemTypes)Convert.ToInt16(ds.Row["ItemType"]), (Status)Convert.ToInt16(ds.Row["Status"])));
                            }
                        }
                    }
                }
                // The view is rebound and the grid redrawn so the rows whose visibility Toggle
                // changed show up or disappear.
                dataView.AllowDelete = false;
                dataView.AllowEdit = false;
                dataView.AllowNew = false;
                dataGridShowResults.DataSource = dataView;
                dataGridShowResults.ResizeColumns();
                dataGridShowResults.Refresh();
            }
        }

        private void ShowNestedMessages(DataNode dn)
        {
            string selectExpr;
            selectExpr = "ParentID = " + dn.Row["ID"];
            DataRow[] rows = tableResults.Select(selectExpr);
            foreach (DataRow row in rows)
            {
                DataNode dchild = row["node"] as DataNode;
                if (dchild != null)
                {
                    if ((Convert.ToInt16(dchild.Row["errors"]) > 0) || (Convert.ToInt16(dchild.Row["warnings"]) > 0))
                    {
                        if (Convert.ToInt16(dchild.Row["ItemType"]) == (int)ItemTypes.FromBackLogMessage)
                            listViewResults.Items.Add(Convert.ToString(dchild.Row["Root"]), AMUtils.GetImageIndex((ItemTypes)Convert.ToInt16(dchild.Row["ItemType"]), (Status)Convert.ToInt16(dchild.Row["Status"])));
                    }
                    foreach (DataNode ds in dchild.Children)
                    {
                        ShowNestedMessages(ds);
                    }
                }
            }
        }

        /// <summary>
        /// Any click on a cell selects the whole row under the mouse.
        /// </summary>
        private void dataGridShowResults_MouseUp(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.DataGrid.HitTestInfo hti = dataGridShowResults.HitTest(e.X, e.Y);
            if (hti.Type == DataGrid.HitTestType.Cell)
            {
                dataGridShowResults.Select(hti.Row);
            }
        }

        private void dataGridShowResults_MouseClick(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.DataGrid.HitTestInfo hti = dataGridShowResults.HitTest(e.X, e.Y);
            switch (hti.Type)
            {
                case DataGrid.HitTestType.Cell:
                    break;
                case DataGrid.HitTestType.ColumnHeader:
                    break;
                case DataGrid.HitTestType.RowHeader:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows a tooltip for a hovered row, built from the row just above it. Any exception,
        /// including reading the row above the first one, is written to the console and the mouse
        /// move is ignored.
        /// </summary>
        private void dataGridShowResults_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Without a data source there is no binding manager to ask for a row count.
                if (dataGridShowResults.DataSource == null)
                    return;
                System.Windows.Forms.DataGrid.HitTestInfo hti = dataGridShowResults.HitTest(new Point(e.X, e.Y));
                System.Windows.Forms.BindingManagerBase bmGrid = this.BindingContext[dataGridShowResults.DataSource, dataGridShowResults.DataMember];
                // The binding manager's Count is the number of rows in the view. Off the rows,
                // HitTest returns -1, which passes this test, and the Cell check below filters it
                // out.
                if (hti.Row < bmGrid.Count)
                {
                    if (hti.Type == DataGrid.HitTestType.Cell)
                    {
                        // The tooltip is rebuilt only when the pointer reaches a different row.
                        // The old tooltip is turned off first, so it does not stay up while the
                        // new text is worked out.
                        if (hti.Row != hitRow)
                        {
                            //Determine if this was a warning or error.  If it was a error disable the hover toolTip
                            if (logToolTip != null && logToolTip.Active)
                                logToolTip.Active = false;
                            string tempToolTip = string.Empty;
                            // The test reads the Level column and compares it with
                            // MessageTypes.WarningMessage. Only rows where these match get a
                            // tooltip.
                            if (Convert.ToInt16(dataGridShowResults[hti.Row, (int)DataGridResultsColumns.Level]) == (int)MessageTypes.WarningMessage)
                            {
                                // The tooltip text comes from the row above the hovered one, using
                                // its fullPath, Destination and filterText columns. If hti.Row is
                                // 0, index -1 is read, and the exception is caught below.
                                tempToolTip = string.Format(Talnonex.Properties.Resource.ToolTip, Convert.ToString(dataGridShowResults[hti.Row - 1, (int)DataGridResultsColumns.fullPath]),
                                            Convert.ToString(dataGridShowResults[hti.Row - 1, (int)DataGridResultsColumns.Destination]), Convert.ToString(dataGridShowResults[hti.Row - 1, (int)DataGridResultsColumns.filter]));
                                tempToolTip = XMLUtils.RemoveAutoProtection(tempToolTip);
                                // When the cleaned text is empty, the tooltip stays off and hitRow
                                // resets, so the next move on that row tries again.
                                if (!string.IsNullOrEmpty(tempToolTip))
                                {
                                    hitRow = hti.Row;
                                    logToolTip.SetToolTip(dataGridShowResults, tempToolTip);
                                    logToolTip.Active = true;
                                }
                                else
                                {
                                    hitRow = -1;
                                }
                            }
                            else hitRow = -1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Sorts a copy of the results by nodeOrder, splits it into report tables and collects them
        /// in a DataSet. It then writes one report file in the export folder, creating the folder
        /// if needed. The file name is fixed, so each report replaces the previous one.
        /// </summary>
        private void buttonReportLogResults_Click(object sender, EventArgs e)
        {
            try
            {
                DataTable sortedTable = TableUtils.SortTable(tableResults, "nodeOrder");
                DataTable[] tables = Report.GetReportTables(sortedTable);
                DataSet data = new DataSet();
                foreach (DataTable tbl in tables)
                {
                    data.Tables.Add(tbl);
                }
                string logName = null;
                string dataFolder = DCURegistryItems.ExportSaveFolder;
                if (Directory.Exists(dataFolder) == false)
                    Directory.CreateDirectory(dataFolder);

                logName = dataFolder + tmpLogName;
                // An Excel version at or above e2003 gets the XML spreadsheet written from the
                // DataSet. Otherwise the table array is written as CSV.
                if (OfficeVersionDetector.GetApplicationVersion(OfficeVersionDetector.eOfficeApp.Excel) >= OfficeVersionDetector.eOfficeVersion.e2003)
                {
                    logName += @".xml";
                    ExcelConvertor.exportToExcel(data, logName);
                }
                else
                {
                    logName += @".csv";
                    CSVReport.WriteReportToFile(logName, tables, true, false);
                }

                try
                {
                    // Opens the written file with the application the shell associates with its
                    // extension.
                    System.Diagnostics.Process.Start(logName);
                }
                catch (Exception ex)
                {
                    // When the file cannot be opened, it is deleted and the error shown. The user
                    // can then save the report elsewhere, in XML or CSV depending on the chosen
                    // filter.
                    if (System.IO.File.Exists(logName))
                    {
                        System.IO.File.Delete(logName);
                    }
                    MessageBox.Show(ex.Message, Talnonex.Properties.Resource.ErrorMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SaveFileDialog saveLogDialog = new SaveFileDialog();
                    saveLogDialog.InitialDirectory = dataFolder;
                    saveLogDialog.FileName = "DCUReportLog";
                    saveLogDialog.Filter = XMLSaveFileDlgFilter + "|" + CSVSaveFileDlgFilter;
                    if (saveLogDialog.ShowDialog() == DialogResult.OK)
                    {
                        if (saveLogDialog.FilterIndex == 1)
                            ExcelConvertor.exportToExcel(data, saveLogDialog.FileName);
                        else
                            CSVReport.WriteReportToFile(saveLogDialog.FileName, tables, true, false);
                    }
                }
            }
            catch (IOException)
            {
                MessageBox.Show(Talnonex.Properties.Resource.OpenLogFileError, Talnonex.Properties.Resource.LogFileErrorTitleHeader, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Talnonex.Properties.Resource.ErrorMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns at once when no table has been loaded yet.
        /// </summary>
        private void ShowMsgsInTree_CheckedChanged(object sender, EventArgs e)
        {
            if (tableResults == null)
                return;
            // Both checkboxes share this handler; the flag follows the one that changed.
            ShowMessagesUp = ((CheckBox)sender).Checked;
            // Re-running Init rebuilds roots, the grid and the counts under the new mode.
            Init(tableResults);
            // Rows[0] exists because Init keeps only tables with at least one row. Toggling the
            // first node changes its expanded state after the rebuild.
            DataRow row = tableResults.Rows[0];
            DataNode dn = row["node"] as DataNode;
            if (dn != null)
                dn.Toggle();		// Toggle the collapsed/expanded state
            dataGridShowResults.Refresh();
            dataGridShowResults.Invalidate();
        }

        /// <summary>
        /// Disables itself first, so columns are resized and redrawn once, about two seconds after
        /// the form is created.
        /// </summary>
        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            RefreshTimer.Enabled = false;
            dataGridShowResults.ResizeColumns();
            dataGridShowResults.Refresh();

        }
    }
}
