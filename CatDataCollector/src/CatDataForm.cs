/*
 * Sets up the main data form: field initializers fetch every column header text from
 * GeneratedHelpers.StringTable before the constructor body runs, and the constructor then builds
 * the designer controls, the worker signalling objects, the child dialogs and the reference
 * picker. Populate, reference and export each get a pair of unsignaled ManualResetEvents plus a
 * finished-callback delegate bound to a form method. The field chooser, data filter and options
 * dialogs all report back through HandleReloadClick, so a change in any of them leads to the same
 * reload path. A ReferenceControl is wrapped in a ToolStripControlHost inside its own drop-down,
 * and OnReferenceSelected receives its picks. Dispose releases the components container.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace CatDataCollector {

    public partial class CatDataForm : Form {
        const string KmlNamespaceUri = "http://www.opengis.net/kml/2.2";
        const string GoogleExtNamespaceUri = "http://www.google.com/kml/ext/2.2";

        /// <summary>
        /// Names the worker threads and is the source of their log entries.
        /// </summary>
        internal const string FormText = "CatDataForm";

        /// <summary>
        /// Released by Dispose only when disposing is true; while it is null Dispose skips it.
        /// </summary>
        private IContainer components;
        private ToolStrip mainToolStrip;
        private ToolStripButton OpenFileButton;
        private DataGridView dataGrid;
        private StatusStrip StatusBar;
        private SaveFileDialog saveFileDialog;
        private ToolStripStatusLabel statusLabel;
        private ToolStripButton ViewButton;
        private ToolStripDropDownButton ExportDropDown;
        private ToolStripMenuItem ExportAllCellMenuItem;
        private ToolStripMenuItem ExportSelectedMenuItem;
        private ToolStripSeparator ExportSeparator;
        private ToolStripMenuItem ExportViewMenuItem;
        private ToolStripButton DbUpdateButton;
        private ToolStripSeparator SecondSeparator;
        private ToolStripButton KmlButton;
        private ToolStripDropDownButton ReferenceDropDown;
        private ToolStripSeparator FirstSeparator;
        /// <summary>
        /// Each child dialog is created once in the constructor and reused for the form's lifetime,
        /// not rebuilt per use.
        /// </summary>
        private FieldChooserForm.FieldChooserForm fieldChooserForm;
        private DataFilterForm.DataFilterForm dataFilterForm;
        private OptionsForm.OptionsForm optionsForm;
        private PleaseWaitForm.PleaseWaitForm waitForm;
        private ReferenceControl.ReferenceControl referenceControl;
        private ToolStripControlHost referenceHost;
        private ToolStripDropDown referenceDropDown;
        /// <summary>
        /// The selection strings start as String.Empty, not null, once the constructor has run.
        /// </summary>
        String selectedReference;
        String selectedPlantNumber;
        String selectedFreeText;
        /// <summary>
        /// Export worker state: its thread, start and stop events, and the callback that leads to
        /// OpenExportedFile.
        /// </summary>
        Thread exportThread;
        ManualResetEvent exportStartEvent;
        ManualResetEvent exportStopEvent;
        public ExportThreadFinished mExportThreadFinished;

        /// <summary>
        /// Populate worker state: its thread, start and done events, and the callback bound to
        /// FinishPopulate.
        /// </summary>
        Thread populateThread;
        ManualResetEvent populateStartEvent;
        ManualResetEvent populateDoneEvent;
        public PopulateThreadFinished mPopulateThreadFinished;

        /// <summary>
        /// Reference worker state: its thread, start and done events, and the callback bound to
        /// FinishReference.
        /// </summary>
        Thread referenceThread;
        ManualResetEvent referenceStartEvent;
        ManualResetEvent referenceDoneEvent;
        public ReferenceThreadFinished mReferenceThreadFinished;

        private string exportFileName;
        private bool exitOnLoad;

        /// <summary>
        /// Field initializers run before the constructor body, so these header strings are already
        /// set when InitializeComponent is called.
        /// </summary>
        private string ColumnSerialNumber = GeneratedHelpers.StringTable.Get(1195);
        private string ColumnSchema = GeneratedHelpers.StringTable.Get(1222);
        private string ColumnDescription = GeneratedHelpers.StringTable.Get(1237);
        private string ColumnPlantNumber = GeneratedHelpers.StringTable.Get(1264);
        private string ColumnFreeText = GeneratedHelpers.StringTable.Get(1289);
        private string ColumnRtcDate = GeneratedHelpers.StringTable.Get(1308);
        private string ColumnRtcTime = GeneratedHelpers.StringTable.Get(1317);
        private string ColumnRtcUpdated = GeneratedHelpers.StringTable.Get(1326);
        private string ColumnDepth = GeneratedHelpers.StringTable.Get(1349);
        private string ColumnSignalStrength = GeneratedHelpers.StringTable.Get(1378);
        private string ColumnPowerSignal = GeneratedHelpers.StringTable.Get(1409);
        private string ColumnRadioSignal = GeneratedHelpers.StringTable.Get(1420);
        private string ColumnGenny33Signal = GeneratedHelpers.StringTable.Get(1431);
        private string ColumnGennyHFSignal = GeneratedHelpers.StringTable.Get(1456);
        private string ColumnSensitivityControl = GeneratedHelpers.StringTable.Get(1473);
        private string ColumnOperatingMode = GeneratedHelpers.StringTable.Get(1512);
        private string ColumnLineSonde = GeneratedHelpers.StringTable.Get(1521);
        private string ColumnUserWarning = GeneratedHelpers.StringTable.Get(1542);
        private string ColumnTiltWarning = GeneratedHelpers.StringTable.Get(1577);
        private string ColumnStrikeAlertWarning = GeneratedHelpers.StringTable.Get(1604);
        private string ColumnBatteryStatus = GeneratedHelpers.StringTable.Get(1645);
        private string ColumnDopStatus = GeneratedHelpers.StringTable.Get(1674);
        private string ColumnOverloadWarning = GeneratedHelpers.StringTable.Get(1695);
        private string ColumnBladeAngle = GeneratedHelpers.StringTable.Get(1728);
        private string ColumnPaddleAngle = GeneratedHelpers.StringTable.Get(1751);
        private string ColumnPowerAudioIndicator = GeneratedHelpers.StringTable.Get(1776);
        private string ColumnRadioAudioIndicator = GeneratedHelpers.StringTable.Get(1819);
        private string ColumnGenny33AudioIndicator = GeneratedHelpers.StringTable.Get(1862);
        private string ColumnGennyHFAudioIndicator = GeneratedHelpers.StringTable.Get(1911);
        private string ColumnRegister1 = GeneratedHelpers.StringTable.Get(1960);
        private string ColumnRegister2 = GeneratedHelpers.StringTable.Get(1981);
        private string ColumnRegister3 = GeneratedHelpers.StringTable.Get(2002);
        private string ColumnRegister4 = GeneratedHelpers.StringTable.Get(2023);
        private string ColumnUtcDate = GeneratedHelpers.StringTable.Get(2044);
        private string ColumnUtcTime = GeneratedHelpers.StringTable.Get(2061);
        private string precisionColumnName = GeneratedHelpers.StringTable.Get(2068);
        private string altitudeColumnName = GeneratedHelpers.StringTable.Get(2107);
        private string ColumnGeoId = GeneratedHelpers.StringTable.Get(2124);
        private string ColumnDgpsTime = GeneratedHelpers.StringTable.Get(2135);
        private string ColumnDgpsId = GeneratedHelpers.StringTable.Get(2154);
        private string ColumnGeoIdUnits = GeneratedHelpers.StringTable.Get(2169);
        private string recordTypeColumnName = GeneratedHelpers.StringTable.Get(2192);
        private string satellitesColumnName = GeneratedHelpers.StringTable.Get(2207);
        private string ColumnAltitudeUnits = GeneratedHelpers.StringTable.Get(2248);
        private string latitudeColumnName = GeneratedHelpers.StringTable.Get(2277);
        private string longitudeColumnName = GeneratedHelpers.StringTable.Get(2294);
        private string ColumnTimeReference = GeneratedHelpers.StringTable.Get(2313);
        private string speedColumnName = GeneratedHelpers.StringTable.Get(2342);
        private string ColumnGroundSpeed = GeneratedHelpers.StringTable.Get(2357);

        public CatDataForm() {
            exitOnLoad = false;

            // Must run before the last constructor line, which dereferences ReferenceDropDown and
            // would throw NullReferenceException if it were still null.
            InitializeComponent();

            // Created nonsignaled. A ManualResetEvent stays signaled for every waiter until Reset
            // is called, so each event needs a Reset before it can be reused.
            populateStartEvent = new ManualResetEvent(false);
            populateDoneEvent = new ManualResetEvent(false);
            // The delegate is built once and kept in a public field, so the same instance is used
            // each time populate finishes.
            mPopulateThreadFinished = new PopulateThreadFinished(FinishPopulate);

            referenceStartEvent = new ManualResetEvent(false);
            referenceDoneEvent = new ManualResetEvent(false);
            mReferenceThreadFinished = new ReferenceThreadFinished(FinishReference);

            exportStartEvent = new ManualResetEvent(false);
            exportStopEvent = new ManualResetEvent(false);
            // When the export finishes, the work goes to OpenExportedFile; there is no separate
            // finish method.
            mExportThreadFinished = new ExportThreadFinished(OpenExportedFile);

            fieldChooserForm = new FieldChooserForm.FieldChooserForm();
            // The field chooser, filter and options dialogs all share HandleReloadClick, so a
            // change in any of them starts the same reload.
            fieldChooserForm.SetDisplayEvent(new CatDataCollector.CatDataEvent.CatDataEvent.DisplayEventHandler(HandleReloadClick));

            dataFilterForm = new DataFilterForm.DataFilterForm();
            dataFilterForm.SetDisplayEvent(new CatDataCollector.CatDataEvent.CatDataEvent.DisplayEventHandler(HandleReloadClick));

            optionsForm = new OptionsForm.OptionsForm();
            optionsForm.SetDisplayEvent(new CatDataCollector.CatDataEvent.CatDataEvent.DisplayEventHandler(HandleReloadClick));

            // The wait dialog is only created here; nothing in the constructor shows it.
            waitForm = new PleaseWaitForm.PleaseWaitForm();

            exportFileName = String.Empty;
            selectedReference = String.Empty;
            selectedPlantNumber = String.Empty;
            selectedFreeText = String.Empty;

            // A ToolStripControlHost lets an ordinary control sit as an item inside a tool strip
            // drop-down.
            referenceControl = new ReferenceControl.ReferenceControl();
            referenceHost = new ToolStripControlHost(referenceControl);

            referenceDropDown = new ToolStripDropDown();
            // The callback is registered before the host is added, so OnReferenceSelected is
            // already wired when the drop-down can first open.
            referenceControl.SetReferenceEvent(new CatDataCollector.CatDataEvent.CatDataEvent.ReferenceEventHandler(OnReferenceSelected)); 
            referenceDropDown.Items.Add(referenceHost);
            // Attaching the custom drop-down to the toolbar button makes the button open the
            // hosted ReferenceControl instead of a plain menu.
            ReferenceDropDown.DropDown = referenceDropDown;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // The null check covers the case where no components container was ever created.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // Runs whether or not disposing is true, so the base Form always gets to release its
            // own resources.
            base.Dispose(disposing);
        }
    }
}
