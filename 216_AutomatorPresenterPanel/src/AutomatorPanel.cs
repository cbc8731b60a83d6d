/*
 * Picks a patient's connector images and passes them to a host through the AddImagesToPresenter
 * event. The constructor wires a static logger, the connector and license managers and the preview
 * panel, then checks the license in the background. Each license update clears and reloads the
 * connectors. The host calls SelectPatient or ClearPatient and may ask for images by recency or by
 * teeth, while the user picks previews and, for viewsets, member assets in a modal dialog. Each
 * request ends in GetSelectedAssetData, which fetches uncached data and waits, then in
 * InvokePresenterEvent, which builds images from the cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Automator.Connector;
using Automator.Controls;
using Automator.Pelnero;
using Automator.Utility;
using Automator.Sydatra;
using BitFactory.Logging;
using MessageBox = Automator.Utility.MessageBox;
using Properties = Automator.PresenterPanel.Properties;
using Patient = Automator.Pelnero.Patient;

namespace Automator.PresenterPanel {

    public class AutomatorPanel : UserControl {

        /// <summary>
        /// Raised once per request, and only when at least one image could be built from the cache.
        /// </summary>
        public event EventHandler<AutomatorImage[]> AddImagesToPresenter;

        /// <summary>
        /// Static, so every panel instance shares this logger and its sinks; ConfigureLogging adds
        /// each sink only if it is not registered yet.
        /// </summary>
        private static readonly CompositeLogger Logger = new CompositeLogger();
        /// <summary>
        /// Maps a selected viewset preview to the member asset GUIDs checked in its dialog; an
        /// entry is removed when the viewset is deselected, and the map is cleared on Add and on
        /// ClearPatient.
        /// </summary>
        private readonly Dictionary<ConnectorAssetPair, string[]> _selectedViewsetAssetsDictionary = new Dictionary<ConnectorAssetPair, string[]>();
        /// <summary>
        /// Non-null only while the viewset dialog is open, which lets PreviewReady and
        /// PreviewRequested reach it; PreviewReady ignores previews while it is null.
        /// </summary>
        private SelectViewsetAssetsDialog _selectViewsetAssetsDialog;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button buttonAdd;
        private FilteredPreviewPanel previewPanel;

        public AutomatorPanel() {
            this.InitializeComponent();
            this.ConfigureLogging();

            this.PelneroHelper = new PelneroHelper(Logger);
            this.ConnectorManager = new ConnectorManager(Logger);
            this.ConnectorManager.PreviewReady += this.ConnectorManager_PreviewReady;

            this.LicenseManager = new LicenseManager(Logger, this.ConnectorManager, this.PelneroHelper);
            // The handler checks InvokeRequired because updates may come from the background
            // validation started below.
            this.LicenseManager.LicenseUpdated += this._licenseManager_LicenseUpdated;

            // Creates the window handle early so that InvokeRequired and Invoke in the license
            // handler work before the control is shown.
            this.CreateControl();
            this.previewPanel.InitializePreviewPanel(this.LicenseManager, this.ConnectorManager, (SydatraClient) null);
            Application.ApplicationExit += this.Application_ApplicationExit;

            // Without a verified common path the constructor stops before license validation, so
            // UpdateLicense is not reached from here.
            if (!AutomatorSettings.DoesAutomatorPathExist(Logger)) {
                Logger.LogError("The Pelnero common path could not be verified.");
                MessageBox.Show(Properties.Resources.StringCommonPathError, Properties.Resources.StringError, (Form) null);
                return;
            }

            // Runs off the UI thread so the constructor returns without waiting for validation.
            Task.Run(() => {
                this.LicenseManager.ValidateLicense(true);
            });
        }

        private PelneroHelper PelneroHelper { get; }
        private ConnectorManager ConnectorManager { get; }
        private LicenseManager LicenseManager { get; }
        private Patient Patient { get; set; }

        /// <summary>
        /// Expands each selected viewset into pairs for the member GUIDs chosen in its dialog and
        /// passes other selections through; for example a viewset with two checked members plus one
        /// plain image gives three pairs. Every selected pair needs a metadata entry and every
        /// selected viewset a dictionary entry, or First or the indexer throws.
        /// </summary>
        private ConnectorAssetPair[] SelectedPreviews {
            get {
                List<ConnectorAssetPair> pairs = new List<ConnectorAssetPair>();
                foreach (ConnectorAssetPair connectorAsset in this.previewPanel.SelectedPreviews) {
                    ConnectorMetadata metadata = this.ConnectorManager.ConnectorMetadata.First(m => m.ConnectorGuid == connectorAsset.ConnectorGuid && m.Guid == connectorAsset.AssetGuid);
                    if (metadata.IsAssetViewset) {
                        foreach (string guid in this._selectedViewsetAssetsDictionary[connectorAsset]) {
                            pairs.Add(new ConnectorAssetPair(metadata.ConnectorGuid, guid));
                        }
                    } else {
                        pairs.Add(connectorAsset);
                    }
                }
                return pairs.ToArray();
            }
        }

        /// <summary>
        /// Clears any current patient first so connector state and the old patient's viewset
        /// choices do not carry over.
        /// </summary>
        public void SelectPatient(AutomatorPatient patient) {
            if (this.Patient != null) {
                this.ClearPatient();
            }
            // Gender is cast by numeric value, so both Genders enums must keep matching numbers.
            this.Patient = new Patient {
                PatGuid = patient.PatGuid,
                PatId = patient.PatId,
                ChartNum = patient.ChartNum,
                Social = patient.Social,
                FirstName = patient.FirstName,
                LastName = patient.LastName,
                MiddleInitial = patient.MiddleInitial,
                PreferredName = patient.PreferredName,
                DateOfBirth = patient.DateOfBirth,
                Gender = (Patient.Genders) patient.Gender
            };
            // Receives the new Patient before the connectors and the preview panel do.
            this.PelneroHelper.GetRallatoPatientAdditionalInfo(this.Patient);


            this.ConnectorManager.SelectPatient(this.Patient);
            this.previewPanel.ResetPreviewFilter();
            this.previewPanel.Patient = this.Patient;
            this.previewPanel.Refresh();
            // Add stays disabled until a preview click re-evaluates the selection.
            this.buttonAdd.Enabled = false;
        }
        /// <summary>
        /// Also called on application exit; clearing the dictionary drops viewset choices that
        /// belonged to the old patient.
        /// </summary>
        public void ClearPatient() {
            this.Patient = null;

            this.ConnectorManager.ClearPatient();
            this.previewPanel.Patient = null;
            this.previewPanel.UpdatePreviewPages();
            this._selectedViewsetAssetsDictionary.Clear();
        }
        /// <summary>
        /// Sends the asset with the newest AcquisitionDate, expanding a viewset into all of its
        /// members; with no metadata nothing is sent. For example a latest viewset with three
        /// AssetGuids yields three pairs, fetched and then sent in one event.
        /// </summary>
        public void RequestMostRecentImages() {
            ConnectorMetadata metadata = this.ConnectorManager.ConnectorMetadata.OrderByDescending(m => m.AcquisitionDate).FirstOrDefault();
            if (metadata == null) {
                return;
            }
            ConnectorAssetPair[] pairs = new ConnectorAssetPair[metadata.IsAssetViewset ? metadata.AssetGuids.Length : 1];
            if (metadata.IsAssetViewset) {
                for (int i = 0; i < metadata.AssetGuids.Length; i++) {
                    pairs[i] = new ConnectorAssetPair(metadata.ConnectorGuid, metadata.AssetGuids[i]);
                }
            } else {
                pairs[0] = new ConnectorAssetPair(metadata.ConnectorGuid, metadata.Guid);
            }
            this.GetSelectedAssetData(pairs);
            this.InvokePresenterEvent(pairs);
        }
        /// <summary>
        /// Converts the teeth text through RangeToFdi and keeps non-viewset assets sharing at least
        /// one tooth number; for example numbers {11, 12} match an asset tagged {12, 13}. With no
        /// match, empty arrays pass through and no event is raised.
        /// </summary>
        public void RequestImagesForTeeth(string teeth) {
            int[] toothNumbers = this.PelneroHelper.RangeToFdi(teeth);
            ConnectorMetadata[] metadatas = this.ConnectorManager.ConnectorMetadata.Where(m => !m.IsAssetViewset && m.ToothNumbers.Intersect(toothNumbers).Any()).ToArray();
            ConnectorAssetPair[] pairs = new ConnectorAssetPair[metadatas.Length];
            for (int i = 0; i < metadatas.Length; i++) {
                pairs[i] = new ConnectorAssetPair(metadatas[i].ConnectorGuid, metadatas[i].Guid);
            }
            this.GetSelectedAssetData(pairs);
            this.InvokePresenterEvent(pairs);
        }

        private void Application_ApplicationExit(object sender, EventArgs e) {
            if (this.Patient != null) {
                this.ClearPatient();
            }
        }

        private void ConfigureLogging() {
            string localAppDataPath = Automator.Utility.IniSettingsUtility.UserAppDataPath;
            if (Logger.FindLogger("TraceLogger") == null) {
                Logger.AddLogger("TraceLogger", new TraceLogger());
            }
            if (Logger.FindLogger("RollingFileLogger") == null) {
                // The doubled braces leave a literal {timestamp:yyyy_MM_dd} placeholder in the
                // path for the date roll-over strategy.
                Logger.AddLogger("RollingFileLogger", new RollingFileLogger(new RollingFileLogger.RollOverDateStrategy(Path.Combine(localAppDataPath, $"Smart_Image_Presenter_{{timestamp:yyyy_MM_dd}}.txt"))));
            }
            Logger.Application = "Smart Image Presenter";
            Logger.LogInfo($"Presenter panel initialized. Version: {Assembly.GetExecutingAssembly().GetName().Version}");
            Logger.LogInfo($"Operating system version string: {Environment.OSVersion.VersionString}");
#pragma warning disable CRR0035 // Do not catch Exceptions
            try {
                // Deletes presenter logs whose creation time is at least 30 days old; an I/O error
                // is logged and does not stop construction.
                IEnumerable<string> logfilePaths = Directory.GetFiles(localAppDataPath, "Smart_Image_Presenter_*.txt").Where(logfilePath => (DateTime.Now - File.GetCreationTime(logfilePath)).TotalDays >= 30.0D);
                foreach (string logfilePath in logfilePaths) {
                    File.Delete(logfilePath);
                }
            } catch (Exception exception) {
                Logger.LogError(exception);
            }
#pragma warning restore CRR0035 // Do not catch Exceptions
        }
        private void ClearConnectors() {
            this.ConnectorManager.ClearConnectors();
            this.previewPanel.ClearConnectors();
        }
        /// <summary>
        /// Always clears connectors first, so losing the license leaves none loaded. Loading runs
        /// on the thread pool, and the continuation runs on the synchronization context captured
        /// here, which is the UI thread because the license handler invokes this method there.
        /// </summary>
        private void UpdateLicense() {
            this.ClearConnectors();
            if (this.LicenseManager.IsUserLicensed) {
                Task.Run(() => {
                    this.ConnectorManager.LoadConnectors(this.LicenseManager.LicensedConnectors, this.LicenseManager.LicensedAdditionalInfo);
                }).ContinueWith((task) => {
                    // Report runs whether or not any connectors loaded.
                    this.LicenseManager.Report();
                    if (this.ConnectorManager.AreConnectorsLoaded) {
                        this.previewPanel.LoadConnectors();
                        // Connectors were just reloaded, so an already selected patient is
                        // selected on them again.
                        if (this.Patient != null) {
                            this.ConnectorManager.SelectPatient(this.Patient);
                        }
                    } else {
                        Logger.LogWarning("No connectors could be found.");
                    }
                    this.previewPanel.Refresh();
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        private void _licenseManager_LicenseUpdated(object sender, EventArgs e) {
            if (this.InvokeRequired) {
                // Invoke blocks the raising thread until UpdateLicense has finished on the UI
                // thread.
                this.Invoke((Action) this.UpdateLicense);
            } else {
                this.UpdateLicense();
            }
        }

        /// <summary>
        /// Forwards only previews the open viewset dialog asked for and repaints the dialog with
        /// its children; with no dialog open the event is ignored here.
        /// </summary>
        private void ConnectorManager_PreviewReady(object sender, ConnectorPreview e) {
            if (this._selectViewsetAssetsDialog == null) {
                return;
            }
            if (this._selectViewsetAssetsDialog.GetRequestedPreviewMetadata().Any(m => m.ConnectorGuid == e.ConnectorGuid && m.Guid == e.Guid)) {
                this._selectViewsetAssetsDialog.SetRequestedPreview(e);
                this._selectViewsetAssetsDialog.Invalidate(true);
            }
        }
        /// <summary>
        /// Copies the panel's uncached list and removes duplicates before one request; an empty
        /// list sends nothing.
        /// </summary>
        private void previewPanel_RequestUncachedPreviews(object sender, EventArgs e) {
            List<ConnectorAssetPair> connectorAssets = new List<ConnectorAssetPair>();
            connectorAssets.AddRange(this.previewPanel.UncachedPreviews);
            if (connectorAssets.Count == 0) {
                return;
            }
            this.ConnectorManager.RequestPreviews(connectorAssets.Distinct().ToArray());
        }
        /// <summary>
        /// For a viewset, the click selects it and opens a modal dialog seeded with its cached
        /// preview, member metadata and earlier choices. Closing with nothing checked removes its
        /// entry and deselects it; otherwise the checked GUIDs replace or create the entry. The
        /// dialog field is cleared afterwards so later previews are ignored. Every click then
        /// enables Add only if the panel has a selection.
        /// </summary>
        private void previewPanel_PreviewClick(object sender, ConnectorAssetPair e) {
            ConnectorMetadata metadata = this.ConnectorManager.ConnectorMetadata.First(m => m.ConnectorGuid == e.ConnectorGuid && m.Guid == e.AssetGuid);
            if (metadata.IsAssetViewset) {
                this.previewPanel.SelectPreview(e);
                this.previewPanel.Refresh();
                List<ConnectorMetadata> associatedMetadata = new List<ConnectorMetadata>();
                foreach (string associatedGuid in metadata.AssetGuids) {
                    associatedMetadata.Add(this.ConnectorManager.ConnectorMetadata.First(m => m.ConnectorGuid == metadata.ConnectorGuid && m.Guid == associatedGuid));
                }
                string[] selectedGuids = this._selectedViewsetAssetsDictionary.ContainsKey(e) ? this._selectedViewsetAssetsDictionary[e] : new string[0];
                this._selectViewsetAssetsDialog = new SelectViewsetAssetsDialog();
                this._selectViewsetAssetsDialog.PreviewRequested += this.SelectViewsetAssetsDialog_PreviewRequested;
                this._selectViewsetAssetsDialog.SetSelectableAssets(metadata, this.ConnectorManager.GetCachedPreview(e), associatedMetadata.ToArray(), selectedGuids);
                _ = this._selectViewsetAssetsDialog.ShowDialog();
                ConnectorMetadata[] checkedAssets = this._selectViewsetAssetsDialog.GetCheckedAssets();
                if (checkedAssets.Length == 0) {
                    if (this._selectedViewsetAssetsDictionary.ContainsKey(e)) {
                        _ = this._selectedViewsetAssetsDictionary.Remove(e);
                    }
                    this.previewPanel.DeselectPreview(e);
                    this.previewPanel.Refresh();
                } else {
                    string[] guids = checkedAssets.Select(checkedAsset => checkedAsset.Guid).ToArray();
                    if (this._selectedViewsetAssetsDictionary.ContainsKey(e)) {
                        this._selectedViewsetAssetsDictionary[e] = guids;
                    } else {
                        this._selectedViewsetAssetsDictionary.Add(e, guids);
                    }
                }
                this._selectViewsetAssetsDialog.Dispose();
                this._selectViewsetAssetsDialog = null;
            }
            this.buttonAdd.Enabled = this.previewPanel.SelectedPreviews.Length != 0;
        }
        /// <summary>
        /// Hands the open dialog its cached previews at once and requests the rest, which arrive
        /// later through ConnectorManager_PreviewReady.
        /// </summary>
        private void SelectViewsetAssetsDialog_PreviewRequested(object sender, EventArgs e) {
            List<ConnectorAssetPair> connectorAssets = new List<ConnectorAssetPair>();
            foreach (ConnectorMetadata selectableMetadata in this._selectViewsetAssetsDialog.GetRequestedPreviewMetadata()) {
                ConnectorAssetPair connectorAsset = new ConnectorAssetPair(selectableMetadata.ConnectorGuid, selectableMetadata.Guid);
                if (this.ConnectorManager.HasCachedPreview(connectorAsset)) {
                    this._selectViewsetAssetsDialog.SetRequestedPreview(this.ConnectorManager.GetCachedPreview(connectorAsset));
                } else {
                    connectorAssets.Add(connectorAsset);
                }
            }
            if (connectorAssets.Count != 0) {
                this.ConnectorManager.RequestPreviews(connectorAssets.Distinct().ToArray());
            }
        }
        /// <summary>
        /// Shows the preferences dialog modally over the parent form for the loaded connectors and
        /// disposes it afterwards.
        /// </summary>
        private void previewPanel_RequestPreferencesDialog(object sender, EventArgs e) {
            using (PreferencesDialog preferencesDialog = new PreferencesDialog(this.ConnectorManager.Connectors)) {
                _ = preferencesDialog.ShowDialog(this.ParentForm);
            }
        }
        private void buttonAdd_Click(object sender, EventArgs e) {
            // Reads the selection before clearing it, because SelectedPreviews needs both the
            // panel's selection and the viewset dictionary.
            ConnectorAssetPair[] pairs = this.SelectedPreviews;
            this.previewPanel.ClearPreviewSelection();
            this._selectedViewsetAssetsDictionary.Clear();
            this.buttonAdd.Enabled = false;

            // Repaints the cleared selection before the blocking fetch below.
            this.Refresh();

            this.GetSelectedAssetData(pairs);
            this.InvokePresenterEvent(pairs);
        }

        /// <summary>
        /// Sorts pairs by what must be fetched: a diagnostic when one exists in PNG format and is
        /// uncached, otherwise an uncached preview; cached pairs are skipped and viewsets are
        /// logged and skipped. Diagnostics are requested first and previews second, each followed
        /// by a wait.
        /// </summary>
        private void GetSelectedAssetData(ConnectorAssetPair[] pairs) {
            ConnectorMetadata[] metadatas = new ConnectorMetadata[pairs.Length];
            for (int i = 0; i < pairs.Length; i++) {
                metadatas[i] = this.ConnectorManager.ConnectorMetadata.First(m => m.ConnectorGuid == pairs[i].ConnectorGuid && m.Guid == pairs[i].AssetGuid);
            }
            List<ConnectorAssetPair> diagnosticPairs = new List<ConnectorAssetPair>();
            List<ConnectorAssetPair> previewPairs = new List<ConnectorAssetPair>();
            for (int i = 0; i < pairs.Length; i++) {
                bool isDiagnostic = metadatas[i].IsDiagnosticAvailable && metadatas[i].DiagnosticFormat == DataFormat.Png;
                if (metadatas[i].IsAssetViewset) {
                    Logger.LogError("Viewset selected in presenter.");
                } else if (isDiagnostic && !this.ConnectorManager.HasCachedDiagnostic(pairs[i])) {
                    diagnosticPairs.Add(pairs[i]);
                } else if (!isDiagnostic && !this.ConnectorManager.HasCachedPreview(pairs[i])) {
                    previewPairs.Add(pairs[i]);
                }
            }
            if (diagnosticPairs.Count > 0) {
                this.ConnectorManager.RequestDiagnostics(diagnosticPairs.ToArray(), false);
            }
            // Polls every 100 ms while pumping UI messages so the window stays responsive, and
            // gives up after 15 seconds, about 150 polls; the two waits together can block for
            // about 30 seconds. Anything still missing is logged by InvokePresenterEvent.
            DateTime startTime = DateTime.Now;
            while (!this.ConnectorManager.AreConnectorsIdle && DateTime.Now - startTime < TimeSpan.FromSeconds(15)) {
                Thread.Sleep(100);
                Application.DoEvents();
            }
            if (previewPairs.Count > 0) {
                this.ConnectorManager.RequestPreviews(previewPairs.ToArray());
            }
            startTime = DateTime.Now;
            while (!this.ConnectorManager.AreConnectorsIdle && DateTime.Now - startTime < TimeSpan.FromSeconds(15)) {
                Thread.Sleep(100);
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Applies the same diagnostic rule as GetSelectedAssetData to take the cached diagnostic
        /// or preview image for each pair; uncached pairs are logged and dropped. For example three
        /// pairs with one still uncached produce an event carrying two images, and zero images
        /// raise no event.
        /// </summary>
        private void InvokePresenterEvent(ConnectorAssetPair[] pairs) {
            List<AutomatorImage> automatorImages = new List<AutomatorImage>();
            foreach (ConnectorAssetPair pair in pairs) {
                ConnectorMetadata metadata = this.ConnectorManager.ConnectorMetadata.First(m => m.ConnectorGuid == pair.ConnectorGuid && m.Guid == pair.AssetGuid);
                AutomatorImage automatorImage = new AutomatorImage {
                    AcquisitionDate = metadata.AcquisitionDate
                };
                bool isDiagnostic = metadata.IsDiagnosticAvailable && metadata.DiagnosticFormat == DataFormat.Png;
                if (isDiagnostic) {
                    if (!this.ConnectorManager.HasCachedDiagnostic(pair)) {
                        Logger.LogError("Unable to retrieve diagnostic for presenter.");
                    } else {
                        automatorImage.Image = BitmapUtility.CopyBitmap(this.ConnectorManager.GetCachedDiagnostic(pair).DiagnosticImage);
                    }
                } else if (!this.ConnectorManager.HasCachedPreview(pair)) {
                    Logger.LogError("Unable to retrieve preview for presenter.");
                } else {
                    automatorImage.Image = BitmapUtility.CopyBitmap(this.ConnectorManager.GetCachedPreview(pair).PreviewImage);
                }
                if (automatorImage.Image != null) {
                    automatorImages.Add(automatorImage);
                }
            }
            if (automatorImages.Count > 0) {
                this.AddImagesToPresenter?.Invoke(this, automatorImages.ToArray());
            }
        }

        protected override void Dispose(bool disposing) {
            // The designer container owns the tooltip, so disposing it releases the tooltip too.
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Docks the button strip at the bottom and the preview panel to fill, and wires the
        /// preview panel's three events to the handlers above.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.previewPanel = new FilteredPreviewPanel();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonAdd);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 507);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(1020, 43);
            this.panelButtons.TabIndex = 7;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAdd.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonAdd.Enabled = false;
            this.buttonAdd.Location = new System.Drawing.Point(922, 10);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(95, 23);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "Add Image(s)";
            this.toolTip.SetToolTip(this.buttonAdd, "Add any selected images to the presentation");
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // previewPanel
            // 
            this.previewPanel.AllowPreviewSelection = true;
            this.previewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewPanel.Location = new System.Drawing.Point(0, 0);
            this.previewPanel.Name = "previewPanel";
            this.previewPanel.Size = new System.Drawing.Size(1020, 550);
            this.previewPanel.TabIndex = 8;
            this.previewPanel.RequestUncachedPreviews += new System.EventHandler(this.previewPanel_RequestUncachedPreviews);
            this.previewPanel.PreviewClick += new System.EventHandler<Automator.Connector.ConnectorAssetPair>(this.previewPanel_PreviewClick);
            this.previewPanel.RequestPreferencesDialog += new System.EventHandler(this.previewPanel_RequestPreferencesDialog);
            // 
            // ImagePane
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.previewPanel);
            this.Name = "ImagePane";
            this.Size = new System.Drawing.Size(1020, 550);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
