/*
 * Shows and edits the application's preferences, which are read from and written to the static
 * AutomatorSettings store. The constructor copies the stored values into the controls. Acquisition
 * defaults and preview-filter choices are held in dictionaries keyed by combo-box index until OK
 * writes them all back. Bridging options and the position reset bypass that step and are written
 * as soon as their buttons are used, so Cancel does not undo them. Each connector that supplies
 * its own settings control also gets an extra tab.
 */
using Automator.Connector;
using Automator.Properties;
using Automator.Utility;
using BitFactory.Logging;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MessageBox = Automator.Utility.MessageBox;

namespace Automator.Dialogs
{
    public class PreferencesDialog : Form
    {
        /// <summary>
        /// Receives errors from the log and update actions; passed on to the update and preset
        /// dialogs.
        /// </summary>
        private CompositeLogger Logger { get; }

        /// <summary>
        /// Single source for the preview-filter list, the acquisition lists, the bridging list and
        /// the extra settings tabs, walked in the same array order each time.
        /// </summary>
        private readonly IConnector[] _connectors;        

        /// <summary>
        /// Maps each preview-filter combo index to a connector guid. Index 0 is the designer's "All
        /// Connectors" entry and maps to an empty string.
        /// </summary>
        private readonly Dictionary<int, string> _filterConnectors = new Dictionary<int, string>();
        /// <summary>
        /// Working copy of the default connector guid for each of the six asset categories. The
        /// acquisition combo handlers edit it, and only buttonOk_Click persists it.
        /// </summary>
        private readonly Dictionary<AssetCategory, string> _defaultConnectors = new Dictionary<AssetCategory, string>();
        /// <summary>
        /// Index-to-guid map for the connector list of the currently chosen asset category. It is
        /// rebuilt on every category change, and index 0 is "None" mapped to an empty string.
        /// </summary>
        private readonly Dictionary<int, string> _assetCategoryConnectors = new Dictionary<int, string>();
        /// <summary>
        /// Index-to-guid map for the bridging combo. There is no placeholder entry, so index 0 is
        /// the first connector.
        /// </summary>
        private readonly Dictionary<int, string> _bridgeConnectors = new Dictionary<int, string>();

        private System.ComponentModel.IContainer components;
        private Button buttonOk;
        private Button buttonCancel;
        private Label labelVersion;
        private Button buttonShowLogs;
        private Label labelClearPositions;
        private ComboBox comboBoxClearPositions;
        private Button buttonReset;
        private CheckBox checkBoxAlwaysDoNotPost;
        private CheckBox checkBoxPostedProcedureDetection;
        private ToolTip toolTip;
        private TabControl tabControl;
        private TabPage tabPageGeneral;
        private TabPage tabPageAcquisition;
        private ComboBox comboBoxAssetCategoryConnector;
        private Label label1;
        private ComboBox comboBoxAssetCategory;
        private CheckBox checkBoxAllowSampleConnector;
        private CheckBox checkBoxExternalAcquisitionDetection;
        private Button buttonCheckForUpdates;
        private Button buttonEditPresets;
        private TabPage tabPageBridging;
        private ComboBox comboBoxBridgeConnector;
        private Label labelBridging;
        private ComboBox comboBoxBridgeId;
        private Button buttonSaveBridge;
        private CheckBox checkBoxMiddleMerge;
        private Label labelBridgeId;
        private CheckBox checkBoxBridgeOnly;
        private CheckBox checkBoxDiagnosticDoubleClick;
        private CheckBox checkBoxDiagnosticAutoPin;
        private Label labelFilterDefaults;
        private ComboBox comboBoxFilterCategory;
        private ComboBox comboBoxFilterConnector;
        private TabPage tabPageAI;
        private CheckBox checkBoxAutoSubmitAI;
        private CheckBox checkBoxAutoShowForAI;
        private CheckBox checkBoxSydatraSendAnyAge;

        public PreferencesDialog(CompositeLogger logger, IConnector[] connectors)
        {
            // Must run first: it creates every control used below and wires the
            // SelectedIndexChanged handlers that later assignments here will trigger.
            InitializeComponent();

            Logger = logger;

            _connectors = connectors;

            string assemblyVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            labelVersion.Text = Resources.StringSmartImageVersion + System.Environment.NewLine + Resources.StringUDI + assemblyVersion;

            // Index 0 matches case 0 in buttonReset_Click, the diagnostic viewer layouts.
            comboBoxClearPositions.SelectedIndex = 0;

            // The stored value is used directly as an index into the seven designer items, so it
            // must be between 0 and 6, or the assignment throws.
            comboBoxFilterCategory.SelectedIndex = AutomatorSettings.DefaultFilterCategory;
            // The designer adds only "All Connectors", so Items.Count - 1 is 0 here.
            _filterConnectors.Add(comboBoxFilterConnector.Items.Count - 1, string.Empty);

            // Add items for the Filter By Connector drop down and set the active filter connector
            foreach (IConnector connector in _connectors)
            {
                comboBoxFilterConnector.Items.Add(connector.LongName); // Add to 'Filter By Connector' drop down
                // With two connectors they land at indices 1 and 2, matching their combo
                // positions, so a later SelectedIndex maps straight back to a guid.
                _filterConnectors.Add(comboBoxFilterConnector.Items.Count - 1, connector.Guid); // And map of index to guid
                if (connector.Guid == AutomatorSettings.DefaultFilterConnector)
                {
                    comboBoxFilterConnector.SelectedIndex = comboBoxFilterConnector.Items.Count - 1; // And set selected
                }
            }

            // Falls back to "All Connectors" when the stored guid is empty or matches no
            // connector.
            if (comboBoxFilterConnector.SelectedIndex == -1)
            {
                comboBoxFilterConnector.SelectedIndex = 0;
            }

            // SET UP UI FOR GENERAL TAB
            checkBoxDiagnosticDoubleClick.Checked = AutomatorSettings.DiagnosticOnDoubleClick;
            checkBoxDiagnosticAutoPin.Checked = AutomatorSettings.DiagnosticAutoPin;
            checkBoxAllowSampleConnector.Checked = AutomatorSettings.AllowSampleConnector;
            checkBoxPostedProcedureDetection.Checked = AutomatorSettings.UsePostedProcedureDetection;
            checkBoxExternalAcquisitionDetection.Checked = AutomatorSettings.UseExternalAcquisitionDetection;
            checkBoxAlwaysDoNotPost.Checked = AutomatorSettings.AlwaysSelectDoNotPostCodes;

            // SET UP UI FOR ACQUISITION TAB

            _defaultConnectors.Add(AssetCategory.IntraoralXray, AutomatorSettings.IntraoralXrayDefaultConnector);
            // These keys must exist before comboBoxAssetCategory gets a selection, because its
            // handler indexes this dictionary without checking.
            _defaultConnectors.Add(AssetCategory.ExtraoralXray, AutomatorSettings.ExtraoralXrayDefaultConnector);
            _defaultConnectors.Add(AssetCategory.IntraoralColor, AutomatorSettings.IntraoralColorDefaultConnector);
            _defaultConnectors.Add(AssetCategory.ExtraoralColor, AutomatorSettings.ExtraoralColorDefaultConnector);
            _defaultConnectors.Add(AssetCategory.ThreeDeeModel, AutomatorSettings.ThreeDeeModelDefaultConnector);
            _defaultConnectors.Add(AssetCategory.ThreeDeeVolume, AutomatorSettings.ThreeDeeVolumeDefaultConnector);

            // Both category handlers cast SelectedIndex straight to AssetCategory, so this item
            // order has to match the enum's numeric values.
            comboBoxAssetCategory.Items.Add(AssetCategory.IntraoralXray.ToUserString());
            comboBoxAssetCategory.Items.Add(AssetCategory.ExtraoralXray.ToUserString());
            comboBoxAssetCategory.Items.Add(AssetCategory.IntraoralColor.ToUserString());
            comboBoxAssetCategory.Items.Add(AssetCategory.ExtraoralColor.ToUserString());
            comboBoxAssetCategory.Items.Add(AssetCategory.ThreeDeeModel.ToUserString());
            comboBoxAssetCategory.Items.Add(AssetCategory.ThreeDeeVolume.ToUserString());
            // Assigning the index fires comboBoxAssetCategory_SelectedIndexChanged, which fills
            // the connector combo for the first category.
            comboBoxAssetCategory.SelectedIndex = 0;

            // SET UP UI FOR BRIDGING TAB

            foreach (IConnector connector in _connectors)
            {
                // No selection is set, so the bridging controls stay disabled, as the designer
                // left them, until a connector is picked.
                comboBoxBridgeConnector.Items.Add(connector.LongName);
                _bridgeConnectors.Add(comboBoxBridgeConnector.Items.Count - 1, connector.Guid);
            }

            foreach (IConnector connector in _connectors)
            {
                // A connector returning null gets no tab. Others are appended after the four
                // designer tabs, in array order, with their control filling the page.
                var control = connector.GetSettingsControl();
                if (control != null)
                {
                    var page = new TabPage(connector.ShortName);
                    page.Controls.Add(control);
                    control.Dock = DockStyle.Fill;
                    tabControl.TabPages.Add(page);
                }
            }

            checkBoxAutoSubmitAI.Checked = AutomatorSettings.AutomaticAISubmission;
            checkBoxAutoShowForAI.Checked = AutomatorSettings.AutoShowDiagnosticForAI;
            checkBoxSydatraSendAnyAge.Checked = AutomatorSettings.SydatraSubmitAllAges;
        }

        private void buttonShowLogs_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Opens the user app data folder through the shell. Any exception is logged and
                // reported instead of escaping the click handler.
                System.Diagnostics.Process.Start(IniSettingsUtility.UserAppDataPath);
            }
            catch (System.Exception ex)
            {
                Logger.LogError("Error showing log files.");
                Logger.LogError(ex);
                MessageBox.Show("An error occurred showing the path: " + IniSettingsUtility.UserAppDataPath, Resources.StringError, this);
            }
        }

        private void buttonCheckForUpdates_Click(object sender, System.EventArgs e)
        {
            // A null or empty URL is rejected before any check is attempted.
            if (string.IsNullOrEmpty(AutomatorSettings.AutoUpdateUrl))
            {
                MessageBox.Show(Resources.StringUnitializedCheckError, Resources.StringError, this);
                return;
            }

            var autoUpdate = new AutoUpdate(Logger);
            bool needsUpdate;
            try
            {
                // A thrown exception ends the handler after logging, so needsUpdate is read only
                // when the check returned.
                needsUpdate = autoUpdate.PerformCurrentAutoUpdateCheck(AutomatorSettings.AutoUpdateUrl);
            }
            catch (System.Exception ex)
            {
                Logger.LogError("An error occurred while checking for updates.");
                Logger.LogError(ex);
                MessageBox.Show(Resources.StringUpdateCheckError, Resources.StringError, this);
                return;
            }

            if (needsUpdate)
            {
                // The update dialog is disposed as soon as it closes.
                using (AutoUpdateDialog dialog = new AutoUpdateDialog(Logger, AutomatorSettings.AutoUpdateUrl))
                {
                    dialog.ShowDialog(this);
                }
            }
            else
            {
                MessageBox.Show(Resources.StringUpToDate, Resources.StringInformation, this);
            }


        }

        private void buttonReset_Click(object sender, System.EventArgs e)
        {
            // The cases follow the designer's item order: diagnostic viewers, most recent, peek,
            // then attachment picker. The bounds are set to Rectangle.Empty and written
            // immediately, not deferred to OK.
            switch (comboBoxClearPositions.SelectedIndex)
            {
                case 0:
                    // Case 0 clears all ten diagnostic layouts, from one-one through four-four.
                    AutomatorSettings.DiagnosticBoundsOneOne = Rectangle.Empty;
                    AutomatorSettings.DiagnosticBoundsTwoOne = Rectangle.Empty;
                    AutomatorSettings.DiagnosticBoundsTwoTwo = Rectangle.Empty;
                    AutomatorSettings.DiagnosticBoundsThreeOne = Rectangle.Empty;
                    AutomatorSettings.DiagnosticBoundsThreeTwo = Rectangle.Empty;
                    AutomatorSettings.DiagnosticBoundsThreeThree = Rectangle.Empty;
                    AutomatorSettings.DiagnosticBoundsFourOne = Rectangle.Empty;
                    AutomatorSettings.DiagnosticBoundsFourTwo = Rectangle.Empty;
                    AutomatorSettings.DiagnosticBoundsFourThree = Rectangle.Empty;
                    AutomatorSettings.DiagnosticBoundsFourFour = Rectangle.Empty;
                    break;
                case 1:
                    AutomatorSettings.MostRecentBounds = Rectangle.Empty;
                    break;
                case 2:
                    AutomatorSettings.PeekBounds = Rectangle.Empty;
                    break;
                case 3:
                    AutomatorSettings.AttachmentPickerBounds = Rectangle.Empty;
                    break;
            }

            MessageBox.Show(Resources.StringBoundsCleared, Resources.StringInformation, this);
        }

        private void comboBoxAssetCategory_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Relies on item order matching the enum, as set up in the constructor.
            var category = (AssetCategory)comboBoxAssetCategory.SelectedIndex;
            var connector = _defaultConnectors[category];

            // The list and its index map are cleared together so that index n in both keeps
            // referring to the same connector.
            comboBoxAssetCategoryConnector.Items.Clear();
            _assetCategoryConnectors.Clear();
            comboBoxAssetCategoryConnector.Items.Add(Resources.StringNone);
            _assetCategoryConnectors.Add(comboBoxAssetCategoryConnector.Items.Count - 1, string.Empty);
            // Only connectors whose acquisition capabilities include this category are offered.
            foreach (IConnector connectorForCategory in _connectors.Where(c => c.AcquisitionCapabilities.Contains(category)))
            {
                comboBoxAssetCategoryConnector.Items.Add(connectorForCategory.ShortName);
                // The map entry is added before any SelectedIndex assignment, because that
                // assignment fires the connector handler, which reads this map.
                _assetCategoryConnectors.Add(comboBoxAssetCategoryConnector.Items.Count - 1, connectorForCategory.Guid);
                if (connectorForCategory.Guid == connector)
                {
                    comboBoxAssetCategoryConnector.SelectedIndex = comboBoxAssetCategoryConnector.Items.Count - 1;
                }
            }
            // If the stored guid matches no capable connector, "None" is chosen, and its handler
            // then overwrites the working default with an empty string.
            if (comboBoxAssetCategoryConnector.SelectedIndex == -1)
            {
                comboBoxAssetCategoryConnector.SelectedIndex = 0;
            }
        }

        private void comboBoxAssetCategoryConnector_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            AssetCategory category = (AssetCategory)comboBoxAssetCategory.SelectedIndex;
            // Updates only the working copy; it reaches AutomatorSettings in buttonOk_Click.
            _defaultConnectors[category] = _assetCategoryConnectors[comboBoxAssetCategoryConnector.SelectedIndex];
        }

        private void buttonEditPresets_Click(object sender, System.EventArgs e)
        {
            using (PresetEditorDialog dialog = new PresetEditorDialog(Logger))
            {
                dialog.ShowDialog(this);
            }
        }

        private void comboBoxBridgeConnector_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            bool isVdiConnector = false;
            // -1 occurs before any pick and after buttonSaveBridge_Click resets the combo, so the
            // detail controls are cleared here.
            if (comboBoxBridgeConnector.SelectedIndex == -1)
            {
                comboBoxBridgeId.SelectedIndex = -1;
                checkBoxMiddleMerge.Checked = false;
                checkBoxBridgeOnly.Checked = false;
            }
            else
            {
                string guid = _bridgeConnectors[comboBoxBridgeConnector.SelectedIndex];
                isVdiConnector = guid == "cf059a18-c72a-4d87-baa7-3625290dfd5d"; // VDI
                string bridgeId = AutomatorSettings.ReadBridgeId(guid);
                // Maps the stored name to a Bridge ID index by position, so the displayed texts
                // (e.g. "PatID") need not equal the stored names.
                switch (bridgeId)
                {
                    case "GUID":
                        comboBoxBridgeId.SelectedIndex = 0;
                        break;
                    case "PatId":
                        comboBoxBridgeId.SelectedIndex = 1;
                        break;
                    case "ChartNum":
                        comboBoxBridgeId.SelectedIndex = 2;
                        break;
                    case "Social":
                        comboBoxBridgeId.SelectedIndex = 3;
                        break;
                    default:
                        Logger.LogWarning("Invalid Connector Id setting value: " + bridgeId + ". Using GUID.");
                        // Any unrecognised stored value, including empty, is logged and shown as
                        // index 0.
                        goto case "GUID";
                }
                bool middleMerge = AutomatorSettings.ReadMiddleMerge(guid);
                checkBoxMiddleMerge.Checked = middleMerge;
                bool bridgeOnly = AutomatorSettings.ReadBridgeOnly(guid);
                checkBoxBridgeOnly.Checked = bridgeOnly;
            }

            // For the fixed-guid connector above, Bridge ID and middle-merge stay disabled, while
            // bridge-only and save stay enabled.
            comboBoxBridgeId.Enabled = comboBoxBridgeConnector.SelectedIndex != -1 && !isVdiConnector;
            checkBoxMiddleMerge.Enabled = comboBoxBridgeConnector.SelectedIndex != -1 && !isVdiConnector;
            checkBoxBridgeOnly.Enabled = comboBoxBridgeConnector.SelectedIndex != -1;
            buttonSaveBridge.Enabled = comboBoxBridgeConnector.SelectedIndex != -1;
        }

        private void buttonSaveBridge_Click(object sender, System.EventArgs e)
        {
            // Choosing No leaves the stored bridging values unchanged.
            if (System.Windows.Forms.MessageBox.Show(
                this,
                Resources.StringBridgeSettingsWarning,
                Resources.StringWarning,
                MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            // The save button is enabled only while a connector is selected, so this index is not
            // -1 here.
            string guid = _bridgeConnectors[comboBoxBridgeConnector.SelectedIndex];
            string value;
            switch (comboBoxBridgeId.SelectedIndex)
            {
                case 0:
                    value = "GUID";
                    break;
                case 1:
                    value = "PatId";
                    break;
                case 2:
                    value = "ChartNum";
                    break;
                case 3:
                    value = "Social";
                    break;
                // A Bridge ID combo with no selection is saved as "GUID", the same fallback the
                // load path uses.
                default:
                    value = "GUID";
                    break;
            }

            // Written per connector guid right away, independent of OK or Cancel.
            AutomatorSettings.WriteBridgeId(guid, value);
            AutomatorSettings.WriteMiddleMerge(guid, checkBoxMiddleMerge.Checked);
            AutomatorSettings.WriteBridgeOnly(guid, checkBoxBridgeOnly.Checked);

            // Deselecting fires comboBoxBridgeConnector_SelectedIndexChanged, which clears and
            // disables the controls until another connector is chosen.
            comboBoxBridgeConnector.SelectedIndex = -1;
        }

        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            AutomatorSettings.DefaultFilterCategory = comboBoxFilterCategory.SelectedIndex;
            // An empty string here means "All Connectors", per the map's index 0.
            AutomatorSettings.DefaultFilterConnector = _filterConnectors[comboBoxFilterConnector.SelectedIndex];

            AutomatorSettings.DiagnosticOnDoubleClick = checkBoxDiagnosticDoubleClick.Checked;
            AutomatorSettings.DiagnosticAutoPin = checkBoxDiagnosticAutoPin.Checked;
            AutomatorSettings.AllowSampleConnector = checkBoxAllowSampleConnector.Checked;
            AutomatorSettings.UsePostedProcedureDetection = checkBoxPostedProcedureDetection.Checked;
            AutomatorSettings.UseExternalAcquisitionDetection = checkBoxExternalAcquisitionDetection.Checked;
            AutomatorSettings.AlwaysSelectDoNotPostCodes = checkBoxAlwaysDoNotPost.Checked;

            // Pushes the working copy back, including empty strings for categories set to "None".
            AutomatorSettings.IntraoralXrayDefaultConnector = _defaultConnectors[AssetCategory.IntraoralXray];
            AutomatorSettings.ExtraoralXrayDefaultConnector = _defaultConnectors[AssetCategory.ExtraoralXray];
            AutomatorSettings.IntraoralColorDefaultConnector = _defaultConnectors[AssetCategory.IntraoralColor];
            AutomatorSettings.ExtraoralColorDefaultConnector = _defaultConnectors[AssetCategory.ExtraoralColor];
            AutomatorSettings.ThreeDeeModelDefaultConnector = _defaultConnectors[AssetCategory.ThreeDeeModel];
            AutomatorSettings.ThreeDeeVolumeDefaultConnector = _defaultConnectors[AssetCategory.ThreeDeeVolume];

            AutomatorSettings.AutomaticAISubmission = checkBoxAutoSubmitAI.Checked;
            AutomatorSettings.AutoShowDiagnosticForAI = checkBoxAutoShowForAI.Checked;
            AutomatorSettings.SydatraSubmitAllAges = checkBoxSydatraSendAnyAge.Checked;

            // Setting DialogResult closes the modal form. The Cancel button closes without any of
            // these writes.
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            // The container holds the tooltip created with it in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the four fixed tabs and their controls and attaches the click and selection
        /// handlers. It also makes Enter trigger buttonOk_Click and Escape act as Cancel. Control
        /// positions and tab order are set here, so layout changes belong in this method.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            buttonOk = new Button();
            buttonCancel = new Button();
            labelVersion = new Label();
            buttonShowLogs = new Button();
            labelClearPositions = new Label();
            comboBoxClearPositions = new ComboBox();
            buttonReset = new Button();
            checkBoxAlwaysDoNotPost = new CheckBox();
            checkBoxPostedProcedureDetection = new CheckBox();
            toolTip = new ToolTip(components);
            comboBoxAssetCategory = new ComboBox();
            comboBoxAssetCategoryConnector = new ComboBox();
            checkBoxAllowSampleConnector = new CheckBox();
            checkBoxExternalAcquisitionDetection = new CheckBox();
            buttonCheckForUpdates = new Button();
            buttonEditPresets = new Button();
            comboBoxBridgeConnector = new ComboBox();
            comboBoxBridgeId = new ComboBox();
            checkBoxMiddleMerge = new CheckBox();
            buttonSaveBridge = new Button();
            checkBoxBridgeOnly = new CheckBox();
            checkBoxDiagnosticDoubleClick = new CheckBox();
            checkBoxDiagnosticAutoPin = new CheckBox();
            comboBoxFilterCategory = new ComboBox();
            comboBoxFilterConnector = new ComboBox();
            checkBoxAutoSubmitAI = new CheckBox();
            checkBoxAutoShowForAI = new CheckBox();
            tabControl = new TabControl();
            tabPageGeneral = new TabPage();
            labelFilterDefaults = new Label();
            tabPageAcquisition = new TabPage();
            label1 = new Label();
            tabPageBridging = new TabPage();
            labelBridgeId = new Label();
            labelBridging = new Label();
            tabPageAI = new TabPage();
            checkBoxSydatraSendAnyAge = new CheckBox();
            tabControl.SuspendLayout();
            tabPageGeneral.SuspendLayout();
            tabPageAcquisition.SuspendLayout();
            tabPageBridging.SuspendLayout();
            tabPageAI.SuspendLayout();
            SuspendLayout();
            // 
            // buttonOk
            // 
            buttonOk.Location = new Point(180, 284);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 23);
            buttonOk.TabIndex = 0;
            buttonOk.Text = "OK";
            toolTip.SetToolTip(buttonOk, "Save preferences and close");
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += new System.EventHandler(buttonOk_Click);
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(261, 284);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Cancel";
            toolTip.SetToolTip(buttonCancel, "Do not save preferences");
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelVersion
            // 
            labelVersion.Location = new Point(6, 207);
            labelVersion.Name = "labelVersion";
            labelVersion.Size = new Size(227, 30);
            labelVersion.TabIndex = 10;
            labelVersion.Text = "Pelnero Smart Image 1.0\r\n(01)00864058000319(10)";
            labelVersion.TextAlign = ContentAlignment.TopRight;
            // 
            // buttonShowLogs
            // 
            buttonShowLogs.Location = new Point(239, 211);
            buttonShowLogs.Name = "buttonShowLogs";
            buttonShowLogs.Size = new Size(75, 23);
            buttonShowLogs.TabIndex = 11;
            buttonShowLogs.Text = "Show Logs";
            toolTip.SetToolTip(buttonShowLogs, "Click to show the Smart Image log files");
            buttonShowLogs.UseVisualStyleBackColor = true;
            buttonShowLogs.Click += new System.EventHandler(buttonShowLogs_Click);
            // 
            // labelClearPositions
            // 
            labelClearPositions.Location = new Point(6, 3);
            labelClearPositions.Name = "labelClearPositions";
            labelClearPositions.Size = new Size(245, 23);
            labelClearPositions.TabIndex = 0;
            labelClearPositions.Text = "Clear saved positions and reset to default for:";
            labelClearPositions.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxClearPositions
            // 
            comboBoxClearPositions.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxClearPositions.FormattingEnabled = true;
            comboBoxClearPositions.Items.AddRange(new object[] {
            "Diagnostic Viewers",
            "Most Recent Acquisitions",
            "Smart Image Peek",
            "Attachment Picker"});
            comboBoxClearPositions.Location = new Point(6, 31);
            comboBoxClearPositions.Name = "comboBoxClearPositions";
            comboBoxClearPositions.Size = new Size(152, 21);
            comboBoxClearPositions.TabIndex = 1;
            toolTip.SetToolTip(comboBoxClearPositions, "Choose the viewer to reset saved position information for");
            // 
            // buttonReset
            // 
            buttonReset.Location = new Point(164, 29);
            buttonReset.Name = "buttonReset";
            buttonReset.Size = new Size(87, 23);
            buttonReset.TabIndex = 2;
            buttonReset.Text = "Clear && Reset";
            toolTip.SetToolTip(buttonReset, "Click to clear saved positions and use default positions for the selected viewer");
            buttonReset.UseVisualStyleBackColor = true;
            buttonReset.Click += new System.EventHandler(buttonReset_Click);
            // 
            // checkBoxAlwaysDoNotPost
            // 
            checkBoxAlwaysDoNotPost.AutoSize = true;
            checkBoxAlwaysDoNotPost.Location = new Point(6, 52);
            checkBoxAlwaysDoNotPost.Name = "checkBoxAlwaysDoNotPost";
            checkBoxAlwaysDoNotPost.Size = new Size(196, 17);
            checkBoxAlwaysDoNotPost.TabIndex = 2;
            checkBoxAlwaysDoNotPost.Text = "Always Select \"Do Not Post Codes\"";
            toolTip.SetToolTip(checkBoxAlwaysDoNotPost, "When selected Smart Image will always select the \"Do Not Post Codes\" option during acquisition setup");
            checkBoxAlwaysDoNotPost.UseVisualStyleBackColor = true;
            // 
            // checkBoxPostedProcedureDetection
            // 
            checkBoxPostedProcedureDetection.AutoSize = true;
            checkBoxPostedProcedureDetection.Location = new Point(6, 6);
            checkBoxPostedProcedureDetection.Name = "checkBoxPostedProcedureDetection";
            checkBoxPostedProcedureDetection.Size = new Size(182, 17);
            checkBoxPostedProcedureDetection.TabIndex = 0;
            checkBoxPostedProcedureDetection.Text = "Use Posted Procedure Detection";
            toolTip.SetToolTip(checkBoxPostedProcedureDetection, "When selected Smart Image will detect procedures that are posted as completed and automatically prompt to begin acquisition");
            checkBoxPostedProcedureDetection.UseVisualStyleBackColor = true;
            // 
            // comboBoxAssetCategory
            // 
            comboBoxAssetCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxAssetCategory.FormattingEnabled = true;
            comboBoxAssetCategory.Location = new Point(6, 100);
            comboBoxAssetCategory.Name = "comboBoxAssetCategory";
            comboBoxAssetCategory.Size = new Size(192, 21);
            comboBoxAssetCategory.TabIndex = 4;
            toolTip.SetToolTip(comboBoxAssetCategory, "Choose the type of acquisition to set a default connector for");
            comboBoxAssetCategory.SelectedIndexChanged += new System.EventHandler(comboBoxAssetCategory_SelectedIndexChanged);
            // 
            // comboBoxAssetCategoryConnector
            // 
            comboBoxAssetCategoryConnector.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxAssetCategoryConnector.FormattingEnabled = true;
            comboBoxAssetCategoryConnector.Location = new Point(204, 100);
            comboBoxAssetCategoryConnector.Name = "comboBoxAssetCategoryConnector";
            comboBoxAssetCategoryConnector.Size = new Size(110, 21);
            comboBoxAssetCategoryConnector.TabIndex = 5;
            toolTip.SetToolTip(comboBoxAssetCategoryConnector, "Choose the connector to be used as the default");
            comboBoxAssetCategoryConnector.SelectedIndexChanged += new System.EventHandler(comboBoxAssetCategoryConnector_SelectedIndexChanged);
            // 
            // checkBoxAllowSampleConnector
            // 
            checkBoxAllowSampleConnector.AutoSize = true;
            checkBoxAllowSampleConnector.Location = new Point(6, 154);
            checkBoxAllowSampleConnector.Name = "checkBoxAllowSampleConnector";
            checkBoxAllowSampleConnector.Size = new Size(167, 17);
            checkBoxAllowSampleConnector.TabIndex = 8;
            checkBoxAllowSampleConnector.Text = "Enable the Sample Connector";
            toolTip.SetToolTip(checkBoxAllowSampleConnector, "When enabled Smart Image will provide sample images for all patients.");
            checkBoxAllowSampleConnector.UseVisualStyleBackColor = true;
            // 
            // checkBoxExternalAcquisitionDetection
            // 
            checkBoxExternalAcquisitionDetection.AutoSize = true;
            checkBoxExternalAcquisitionDetection.Location = new Point(6, 29);
            checkBoxExternalAcquisitionDetection.Name = "checkBoxExternalAcquisitionDetection";
            checkBoxExternalAcquisitionDetection.Size = new Size(189, 17);
            checkBoxExternalAcquisitionDetection.TabIndex = 1;
            checkBoxExternalAcquisitionDetection.Text = "Use External Acquisition Detection";
            toolTip.SetToolTip(checkBoxExternalAcquisitionDetection, "When selected Smart Image will detect acquisition that has occurred in third party imaging applications and prompt to post codes");
            checkBoxExternalAcquisitionDetection.UseVisualStyleBackColor = true;
            // 
            // buttonCheckForUpdates
            // 
            buttonCheckForUpdates.Location = new Point(201, 181);
            buttonCheckForUpdates.Name = "buttonCheckForUpdates";
            buttonCheckForUpdates.Size = new Size(113, 23);
            buttonCheckForUpdates.TabIndex = 9;
            buttonCheckForUpdates.Text = "Check for Updates";
            toolTip.SetToolTip(buttonCheckForUpdates, "Click to check for a new version of Smart Image");
            buttonCheckForUpdates.UseVisualStyleBackColor = true;
            buttonCheckForUpdates.Click += new System.EventHandler(buttonCheckForUpdates_Click);
            // 
            // buttonEditPresets
            // 
            buttonEditPresets.Location = new Point(6, 127);
            buttonEditPresets.Name = "buttonEditPresets";
            buttonEditPresets.Size = new Size(140, 23);
            buttonEditPresets.TabIndex = 6;
            buttonEditPresets.Text = "Edit Acquisition Presets";
            toolTip.SetToolTip(buttonEditPresets, "Click to edit the Smart Image acquisition presets");
            buttonEditPresets.UseVisualStyleBackColor = true;
            buttonEditPresets.Click += new System.EventHandler(buttonEditPresets_Click);
            // 
            // comboBoxBridgeConnector
            // 
            comboBoxBridgeConnector.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxBridgeConnector.FormattingEnabled = true;
            comboBoxBridgeConnector.Location = new Point(9, 36);
            comboBoxBridgeConnector.Name = "comboBoxBridgeConnector";
            comboBoxBridgeConnector.Size = new Size(227, 21);
            comboBoxBridgeConnector.TabIndex = 1;
            toolTip.SetToolTip(comboBoxBridgeConnector, "Choose the connector to set bridging options for");
            comboBoxBridgeConnector.SelectedIndexChanged += new System.EventHandler(comboBoxBridgeConnector_SelectedIndexChanged);
            // 
            // comboBoxBridgeId
            // 
            comboBoxBridgeId.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxBridgeId.Enabled = false;
            comboBoxBridgeId.FormattingEnabled = true;
            comboBoxBridgeId.Items.AddRange(new object[] {
            "GUID",
            "PatID",
            "ChartNum",
            "Social"});
            comboBoxBridgeId.Location = new Point(115, 63);
            comboBoxBridgeId.Name = "comboBoxBridgeId";
            comboBoxBridgeId.Size = new Size(121, 21);
            comboBoxBridgeId.TabIndex = 3;
            toolTip.SetToolTip(comboBoxBridgeId, "Select the type of ID to send to the connector");
            // 
            // checkBoxMiddleMerge
            // 
            checkBoxMiddleMerge.AutoSize = true;
            checkBoxMiddleMerge.Enabled = false;
            checkBoxMiddleMerge.Location = new Point(9, 95);
            checkBoxMiddleMerge.Name = "checkBoxMiddleMerge";
            checkBoxMiddleMerge.Size = new Size(185, 17);
            checkBoxMiddleMerge.TabIndex = 4;
            checkBoxMiddleMerge.Text = "Merge middle initial with first name";
            toolTip.SetToolTip(checkBoxMiddleMerge, "When selected the first name will be appended with the middle initial if available when sent to the connector");
            checkBoxMiddleMerge.UseVisualStyleBackColor = true;
            // 
            // buttonSaveBridge
            // 
            buttonSaveBridge.Enabled = false;
            buttonSaveBridge.Location = new Point(119, 141);
            buttonSaveBridge.Name = "buttonSaveBridge";
            buttonSaveBridge.Size = new Size(117, 23);
            buttonSaveBridge.TabIndex = 5;
            buttonSaveBridge.Text = "Save Bridge Options";
            toolTip.SetToolTip(buttonSaveBridge, "Click to save the selected bridging options");
            buttonSaveBridge.UseVisualStyleBackColor = true;
            buttonSaveBridge.Click += new System.EventHandler(buttonSaveBridge_Click);
            // 
            // checkBoxBridgeOnly
            // 
            checkBoxBridgeOnly.AutoSize = true;
            checkBoxBridgeOnly.Enabled = false;
            checkBoxBridgeOnly.Location = new Point(9, 118);
            checkBoxBridgeOnly.Name = "checkBoxBridgeOnly";
            checkBoxBridgeOnly.Size = new Size(161, 17);
            checkBoxBridgeOnly.TabIndex = 6;
            checkBoxBridgeOnly.Text = "Only bridge to this connector";
            toolTip.SetToolTip(checkBoxBridgeOnly, "When selected Smart Image will only bridge patient information to the connector. Images and thumbnails will not be automatically retrieved");
            checkBoxBridgeOnly.UseVisualStyleBackColor = true;
            // 
            // checkBoxDiagnosticDoubleClick
            // 
            checkBoxDiagnosticDoubleClick.AutoSize = true;
            checkBoxDiagnosticDoubleClick.Location = new Point(6, 108);
            checkBoxDiagnosticDoubleClick.Name = "checkBoxDiagnosticDoubleClick";
            checkBoxDiagnosticDoubleClick.Size = new Size(189, 17);
            checkBoxDiagnosticDoubleClick.TabIndex = 6;
            checkBoxDiagnosticDoubleClick.Text = "Double Click for Diagnostic Viewer";
            toolTip.SetToolTip(checkBoxDiagnosticDoubleClick, "When selected click operations on preview images are reveresed. A single click will launch the Third Party software and select the image, while a double click will bring up a Diagnostic Viewer.");
            checkBoxDiagnosticDoubleClick.UseVisualStyleBackColor = true;
            // 
            // checkBoxDiagnosticAutoPin
            // 
            checkBoxDiagnosticAutoPin.AutoSize = true;
            checkBoxDiagnosticAutoPin.Location = new Point(6, 131);
            checkBoxDiagnosticAutoPin.Name = "checkBoxDiagnosticAutoPin";
            checkBoxDiagnosticAutoPin.Size = new Size(159, 17);
            checkBoxDiagnosticAutoPin.TabIndex = 7;
            checkBoxDiagnosticAutoPin.Text = "Auto Pin Diagnostic Viewers";
            toolTip.SetToolTip(checkBoxDiagnosticAutoPin, "When checked Diagnostic Viewers will automatically pin.");
            checkBoxDiagnosticAutoPin.UseVisualStyleBackColor = true;
            // 
            // comboBoxFilterCategory
            // 
            comboBoxFilterCategory.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxFilterCategory.FormattingEnabled = true;
            comboBoxFilterCategory.Items.AddRange(new object[] {
            "All Types",
            "Intraoral X-rays",
            "Extraoral X-rays",
            "Intraoral Photographs",
            "Extraoral Photographs",
            "CAD/CAM",
            "3D"});
            comboBoxFilterCategory.Location = new Point(6, 81);
            comboBoxFilterCategory.Name = "comboBoxFilterCategory";
            comboBoxFilterCategory.Size = new Size(152, 21);
            comboBoxFilterCategory.TabIndex = 4;
            toolTip.SetToolTip(comboBoxFilterCategory, "Choose the default image type to show in the preview panel.");
            // 
            // comboBoxFilterConnector
            // 
            comboBoxFilterConnector.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxFilterConnector.FormattingEnabled = true;
            comboBoxFilterConnector.Items.AddRange(new object[] {
            "All Connectors"});
            comboBoxFilterConnector.Location = new Point(164, 81);
            comboBoxFilterConnector.Name = "comboBoxFilterConnector";
            comboBoxFilterConnector.Size = new Size(150, 21);
            comboBoxFilterConnector.TabIndex = 5;
            toolTip.SetToolTip(comboBoxFilterConnector, "Choose the default connector to be selected in the preview panel.");
            // 
            // checkBoxAutoSubmitAI
            // 
            checkBoxAutoSubmitAI.AutoSize = true;
            checkBoxAutoSubmitAI.Location = new Point(6, 6);
            checkBoxAutoSubmitAI.Name = "checkBoxAutoSubmitAI";
            checkBoxAutoSubmitAI.Size = new Size(183, 17);
            checkBoxAutoSubmitAI.TabIndex = 7;
            checkBoxAutoSubmitAI.Text = "Auto submit images to AI provider";
            toolTip.SetToolTip(checkBoxAutoSubmitAI, "When selected Smart Image will automatically submit valid images to the AI provider for analysis.");
            checkBoxAutoSubmitAI.UseVisualStyleBackColor = true;
            // 
            // checkBoxAutoShowForAI
            // 
            checkBoxAutoShowForAI.AutoSize = true;
            checkBoxAutoShowForAI.Location = new Point(6, 29);
            checkBoxAutoShowForAI.Name = "checkBoxAutoShowForAI";
            checkBoxAutoShowForAI.Size = new Size(235, 17);
            checkBoxAutoShowForAI.TabIndex = 8;
            checkBoxAutoShowForAI.Text = "Auto show diagnostic viewer for new images";
            toolTip.SetToolTip(checkBoxAutoShowForAI, "When selected Smart Image will automatically show the last submitted image in a diagnostic viewer.");
            checkBoxAutoShowForAI.UseVisualStyleBackColor = true;
            // 
            // tabControl
            // 
            tabControl.Controls.Add(tabPageGeneral);
            tabControl.Controls.Add(tabPageAcquisition);
            tabControl.Controls.Add(tabPageBridging);
            tabControl.Controls.Add(tabPageAI);
            tabControl.Location = new Point(12, 12);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new Size(328, 266);
            tabControl.TabIndex = 2;
            // 
            // tabPageGeneral
            // 
            tabPageGeneral.Controls.Add(comboBoxFilterConnector);
            tabPageGeneral.Controls.Add(labelFilterDefaults);
            tabPageGeneral.Controls.Add(comboBoxFilterCategory);
            tabPageGeneral.Controls.Add(checkBoxDiagnosticAutoPin);
            tabPageGeneral.Controls.Add(checkBoxDiagnosticDoubleClick);
            tabPageGeneral.Controls.Add(buttonCheckForUpdates);
            tabPageGeneral.Controls.Add(checkBoxAllowSampleConnector);
            tabPageGeneral.Controls.Add(labelClearPositions);
            tabPageGeneral.Controls.Add(comboBoxClearPositions);
            tabPageGeneral.Controls.Add(buttonShowLogs);
            tabPageGeneral.Controls.Add(buttonReset);
            tabPageGeneral.Controls.Add(labelVersion);
            tabPageGeneral.Location = new Point(4, 22);
            tabPageGeneral.Name = "tabPageGeneral";
            tabPageGeneral.Padding = new Padding(3);
            tabPageGeneral.Size = new Size(320, 240);
            tabPageGeneral.TabIndex = 0;
            tabPageGeneral.Text = "General";
            tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // labelFilterDefaults
            // 
            labelFilterDefaults.Location = new Point(6, 55);
            labelFilterDefaults.Name = "labelFilterDefaults";
            labelFilterDefaults.Size = new Size(245, 23);
            labelFilterDefaults.TabIndex = 3;
            labelFilterDefaults.Text = "Default preview filter category and connector:";
            labelFilterDefaults.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tabPageAcquisition
            // 
            tabPageAcquisition.Controls.Add(buttonEditPresets);
            tabPageAcquisition.Controls.Add(checkBoxExternalAcquisitionDetection);
            tabPageAcquisition.Controls.Add(comboBoxAssetCategoryConnector);
            tabPageAcquisition.Controls.Add(label1);
            tabPageAcquisition.Controls.Add(comboBoxAssetCategory);
            tabPageAcquisition.Controls.Add(checkBoxAlwaysDoNotPost);
            tabPageAcquisition.Controls.Add(checkBoxPostedProcedureDetection);
            tabPageAcquisition.Location = new Point(4, 22);
            tabPageAcquisition.Name = "tabPageAcquisition";
            tabPageAcquisition.Padding = new Padding(3);
            tabPageAcquisition.Size = new Size(320, 240);
            tabPageAcquisition.TabIndex = 1;
            tabPageAcquisition.Text = "Acquisition";
            tabPageAcquisition.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.Location = new Point(6, 72);
            label1.Name = "label1";
            label1.Size = new Size(245, 23);
            label1.TabIndex = 3;
            label1.Text = "Set the default connector for acquisition of:";
            label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tabPageBridging
            // 
            tabPageBridging.Controls.Add(checkBoxBridgeOnly);
            tabPageBridging.Controls.Add(buttonSaveBridge);
            tabPageBridging.Controls.Add(checkBoxMiddleMerge);
            tabPageBridging.Controls.Add(labelBridgeId);
            tabPageBridging.Controls.Add(comboBoxBridgeId);
            tabPageBridging.Controls.Add(comboBoxBridgeConnector);
            tabPageBridging.Controls.Add(labelBridging);
            tabPageBridging.Location = new Point(4, 22);
            tabPageBridging.Name = "tabPageBridging";
            tabPageBridging.Size = new Size(320, 240);
            tabPageBridging.TabIndex = 2;
            tabPageBridging.Text = "Bridging";
            tabPageBridging.UseVisualStyleBackColor = true;
            // 
            // labelBridgeId
            // 
            labelBridgeId.AutoSize = true;
            labelBridgeId.Location = new Point(55, 66);
            labelBridgeId.Name = "labelBridgeId";
            labelBridgeId.Size = new Size(54, 13);
            labelBridgeId.TabIndex = 2;
            labelBridgeId.Text = "Bridge ID:";
            // 
            // labelBridging
            // 
            labelBridging.AutoSize = true;
            labelBridging.Location = new Point(6, 10);
            labelBridging.Name = "labelBridging";
            labelBridging.Size = new Size(230, 13);
            labelBridging.TabIndex = 0;
            labelBridging.Text = "Set bridging options for the selected connector:";
            // 
            // tabPageAI
            // 
            tabPageAI.Controls.Add(checkBoxSydatraSendAnyAge);
            tabPageAI.Controls.Add(checkBoxAutoShowForAI);
            tabPageAI.Controls.Add(checkBoxAutoSubmitAI);
            tabPageAI.Location = new Point(4, 22);
            tabPageAI.Name = "tabPageAI";
            tabPageAI.Padding = new Padding(3);
            tabPageAI.Size = new Size(320, 240);
            tabPageAI.TabIndex = 3;
            tabPageAI.Text = "AI Analysis";
            tabPageAI.UseVisualStyleBackColor = true;
            // 
            // checkBoxSydatraSendAnyAge
            // 
            checkBoxSydatraSendAnyAge.AutoSize = true;
            checkBoxSydatraSendAnyAge.Location = new Point(6, 52);
            checkBoxSydatraSendAnyAge.Name = "checkBoxSydatraSendAnyAge";
            checkBoxSydatraSendAnyAge.Size = new Size(314, 17);
            checkBoxSydatraSendAnyAge.TabIndex = 9;
            checkBoxSydatraSendAnyAge.Text = "Allow submission of images for patients under 22 years of age";
            toolTip.SetToolTip(checkBoxSydatraSendAnyAge, "When selected Smart Image will allow submission of images for patients under 22 years of age for AI analysis.");
            checkBoxSydatraSendAnyAge.UseVisualStyleBackColor = true;
            // 
            // PreferencesDialog
            // 
            AcceptButton = buttonOk;
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = buttonCancel;
            ClientSize = new Size(355, 322);
            Controls.Add(tabControl);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOk);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PreferencesDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Smart Image Preferences";
            tabControl.ResumeLayout(false);
            tabPageGeneral.ResumeLayout(false);
            tabPageGeneral.PerformLayout();
            tabPageAcquisition.ResumeLayout(false);
            tabPageAcquisition.PerformLayout();
            tabPageBridging.ResumeLayout(false);
            tabPageBridging.PerformLayout();
            tabPageAI.ResumeLayout(false);
            tabPageAI.PerformLayout();
            ResumeLayout(false);
        }
    }
}
