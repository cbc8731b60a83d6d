/*
 * Acts as a broker-driven attachment provider plugin that finds patient images through licensed
 * connectors and registers them as claim attachments with the host. The constructor sets up
 * logging and the helper, connector and license managers, then starts license validation in the
 * background. After SetBroker supplies the broker, the host can call LaunchSelectForm to pick
 * images by hand or ProcessAutoAttachmentRequest to match images to procedure requirements. Both
 * entry points query the claim, patient, procedures and existing attachments, select the patient
 * into the connectors, fetch image data and add each new attachment. The host later calls GetData
 * with each attachment key, which resolves through _keyDataDictionary until the next patient
 * change clears it.
 */
using Rallato.Common.Broker;
using Rallato.Common.Documents;
using Rallato.Common.PartnerComponents;
using Automator.Connector;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BitFactory.Logging;
using Automator.Utility;
using Automator.Pelnero;
using Patient = Automator.Pelnero.Patient;

namespace Automator.AttachmentProvider
{
    /// <summary>
    /// This class receives an alert when Pelnero's <see cref="Broker"/> needs to communicate with attachment provider components.
    /// </summary>
    public partial class AttachmentProvider : IAttachmentProvider, IBasicPartnerId
    {
        /// <summary>
        /// Requirement names this provider acts on. QueryAttachmentDataFromBroker drops any
        /// REQUIREMENT entity whose text is not in this array, and ProcessAutoAttachmentRequest
        /// switches on the same constants, so a new requirement needs an entry here and a case
        /// there.
        /// </summary>
        private readonly string[] _ourRequirements = { AttachmentRequirementsString, IntraoralRequirementString, PanoRequirementString, XrayRequirementString };

        /// <summary>
        /// These strings are compared exactly, with case, against the entity info text from the
        /// broker, so they must match it character for character.
        /// </summary>
        private const string AttachmentRequirementsString = "Full Mouth Series";
        private const string IntraoralRequirementString = "Intra-oral Photo";
        private const string PanoRequirementString = "Panoramic Film";
        private const string XrayRequirementString = "X-RAY";

        /// <summary>
        /// Background license validation. LaunchSelectForm and ProcessAutoAttachmentRequest each
        /// wait up to fifteen seconds for it before they rely on the loaded connectors.
        /// </summary>
        private readonly Task _licensingTask;
        /// <summary>
        /// Created on the first LaunchSelectForm and reused on later calls. The null-conditional
        /// calls elsewhere cover the time before it exists.
        /// </summary>
        private AttachmentPickerDialog _pickerDialog;
        private IStandardBroker _broker;
        /// <summary>
        /// Records that a settings subscription was registered, so SetBroker can reset it before
        /// subscribing with a new broker.
        /// </summary>
        private bool _subscribed;
        /// <summary>
        /// Static, so every instance writes to the same sinks. ConfigureLogging checks FindLogger
        /// before adding a sink, so constructing again adds no duplicates.
        /// </summary>
        private static readonly CompositeLogger Logger = new CompositeLogger();
        private PelneroHelper PelneroHelper { get; }
        private ConnectorManager ConnectorManager { get; }
        private LicenseManager LicenseManager { get; }
        /// <summary>
        /// The patient currently selected into the connectors and dialog, or null when none is
        /// selected.
        /// </summary>
        private Patient Patient { get; set; }
        /// <summary>
        /// Maps each key handed to the host to its connector and asset pair. PairToKey fills it,
        /// GetData reads it, and ClearPatient empties it.
        /// </summary>
        private readonly Dictionary<string, ConnectorAssetPair> _keyDataDictionary = new Dictionary<string, ConnectorAssetPair>();
        /// <summary>
        /// Composed bitmaps stored under the same keys. GetData prefers them over cached
        /// diagnostics and previews, and ClearPatient disposes and clears them.
        /// </summary>
        private readonly Dictionary<string, Bitmap> _keyComposedDictionary = new Dictionary<string, Bitmap>();
        /// <summary>
        /// When false, the next picker close skips saving its bounds and sets the flag back to
        /// true, so one false value suppresses a single save.
        /// </summary>
        public static bool StorePickerBounds = true;

        /// <summary>
        /// Default contructor.
        /// </summary>
        public AttachmentProvider()
        {
            // Logging is configured before the registration check, so registration runs still
            // write their log line.
            ConfigureLogging();

            // Under the registration helper domain the constructor returns here, after logging is
            // set up but before any manager is created.
            if (AppDomain.CurrentDomain.FriendlyName.Contains("Automator Registration Helper"))
            {
                Logger.LogInfo("Registration run. Not loading connectors.");
                return;
            }

            // The helper and connector manager are built first because LicenseManager takes both
            // in its constructor.
            PelneroHelper = new PelneroHelper(Logger);

            ConnectorManager = new ConnectorManager(Logger);

            LicenseManager = new LicenseManager(Logger, ConnectorManager, PelneroHelper);
            // License changes rebuild the connector set through UpdateLicense.
            LicenseManager.LicenseUpdated += _licenseManager_LicenseUpdated;
            // On exit the current patient is cleared, which also disposes any composed bitmaps
            // held for it.
            Application.ApplicationExit += Application_ApplicationExit;

            // Check to see if the Automator path is available.
            if (!AutomatorSettings.DoesAutomatorPathExist(Logger))
            {
                // When the common path is missing, the user sees an error and the constructor
                // returns before license validation starts.
                Logger.LogError("The Pelnero common path could not be verified.");
                Utility.MessageBox.Show(Properties.Resources.StringCommonPathError, Properties.Resources.StringError, null);
                return;
            }

            //load all the installed connectors
            _licensingTask = Task.Run(() => LicenseManager.ValidateLicense(true));
        }

        /// <summary>
        /// Clears the current patient when the application exits.
        /// </summary>
        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            // The clear is skipped when no patient is selected, so connectors are not cleared
            // needlessly at exit.
            if (Patient != null)
            {
                ClearPatient();
            }
        }

        /// <summary>
        /// Configure the logger.
        /// </summary>
        /// <remarks>Logs older than 30 days are deleted.</remarks>
        private void ConfigureLogging()
        {
            // Both the log files and the cleanup below use the per-user application data folder.
            var appDataDirectory = IniSettingsUtility.UserAppDataPath;

            if (Logger.FindLogger("TraceLogger") == null)
            {
                Logger.AddLogger("TraceLogger", new TraceLogger());
            }

            if (Logger.FindLogger("RollingFileLogger") == null)
            {
                // The file name carries a yyyy_MM_dd date stamp, and the cleanup search pattern
                // below matches that name form.
                Logger.AddLogger("RollingFileLogger",
                    new RollingFileLogger(
                        new RollingFileLogger.RollOverDateStrategy(
                            Path.Combine(appDataDirectory, "Smart_Image_Attachment_{timestamp:yyyy_MM_dd}.txt")
                        )
                    )
                );
            }
            Logger.Application = "Smart Image Attachment";
            Logger.LogInfo("Attachment Provider initialized. Version: " + Assembly.GetExecutingAssembly().GetName().Version);
            Logger.LogInfo("Operating system version string: " + Environment.OSVersion.VersionString);

            // Delete old logs
            try
            {
                // Age comes from the file's creation time, not from the date in its name. For
                // example, a file created 30.2 days ago is deleted and one created 29.9 days ago
                // is kept.
                var oldFiles = Directory.GetFiles(appDataDirectory, "Smart_Image_Attachment_*.txt")
                    .Where(logfilePath => (DateTime.Now - File.GetCreationTime(logfilePath)).TotalDays >= 30);

                foreach (var file in oldFiles)
                {
                    File.Delete(file);
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e);
            }
        }

        #region Connector Management

        /// <summary>
        /// Load the installed connectors.
        /// </summary>
        private void LoadConnectors()
        {
            // Only connectors the license manager lists as licensed, with their additional info,
            // are passed to the connector manager.
            ConnectorManager.LoadConnectors(LicenseManager.LicensedConnectors, LicenseManager.LicensedAdditionalInfo);
            if (!ConnectorManager.AreConnectorsLoaded)
            {
                Logger.LogError("No connectors could be found.");
            }
            LicenseManager.Report();
            // The dialog mirrors the connector set only if it has been created.
            _pickerDialog?.LoadConnectors();
        }

        /// <summary>
        /// Removes all loaded connectors.
        /// </summary>
        private void ClearConnectors()
        {
            ConnectorManager.ClearConnectors();
            _pickerDialog?.ClearConnectors();
        }

        /// <summary>
        /// Clears existing connectors and loads any licensed connectors.
        /// </summary>
        private void UpdateLicense()
        {
            // Connectors are cleared first, so a revoked license leaves none loaded. New ones load
            // only while the user is licensed.
            ClearConnectors();
            if (LicenseManager.IsUserLicensed)
            {
                LoadConnectors();
                // Reselect patient
                if (Patient != null)
                {
                    // Newly loaded connectors have no patient yet, so the current one is selected
                    // into them again.
                    ConnectorManager.SelectPatient(Patient);
                }
            }
            // The dialog is refreshed whether or not the user is licensed, so it reflects an
            // emptied connector set too.
            _pickerDialog?.Refresh();
        }

        #endregion Connector Management

        #region Event Handlers
        private void _licenseManager_LicenseUpdated(object sender, EventArgs e)
        {
            // Invoke runs UpdateLicense synchronously on the dialog's UI thread when the event
            // arrives from another thread. Before the dialog exists, the update runs on the
            // calling thread.
            if (_pickerDialog != null && _pickerDialog.InvokeRequired == true)
            {
                _pickerDialog.Invoke((Action) UpdateLicense);
                return;
            }

            UpdateLicense();
        }

        /// <summary>
        /// Selects a patient, then all connectors are updated on the new patient.
        /// </summary>
        private void SelectPatient(Patient patient)
        {
            // The previous patient's keys and composed bitmaps are dropped before the new one is
            // stored, even when both are the same patient.
            if (Patient != null)
            {
                ClearPatient();
            }

            // Runs before the patient is stored, so the connectors and the dialog receive the
            // patient object after this call.
            PelneroHelper.GetRallatoPatientAdditionalInfo(patient);

            Patient = patient;
            // Connectors get the patient before the dialog, so the dialog sees connectors that
            // already hold it.
            ConnectorManager.SelectPatient(Patient);
            _pickerDialog?.SelectPatient(Patient);
        }

        /// <summary>
        /// Clears the current patient.
        /// </summary>
        /// <remarks>
        /// Every time this method is called we lose patient-related caching. So if another call 
        /// to <see cref="SelectPatient(Automator.Pelnero.Patient)"/> is made the selected patient 
        /// must be different.
        /// </remarks>
        private void ClearPatient()
        {
            // After this, keys handed to the host for the previous patient no longer resolve, and
            // GetData returns null for them.
            Patient = null;
            ConnectorManager.ClearPatient();
            _pickerDialog?.ClearPatient();
            _keyDataDictionary.Clear();
            // Dispose of any image related memory
            foreach (var composedImage in _keyComposedDictionary.Values)
            {
                // Composed bitmaps are owned here. GetData hands out copies, so disposing these
                // does not affect images already passed to Pelnero.
                composedImage?.Dispose();
            }

            _keyComposedDictionary.Clear();
        }

        #endregion Event Handlers

        #region IAttachmentProvider Interface
        /// <summary>
        /// The display title of the Attachment Provider.
        /// </summary>
        public string Title => Properties.Resources.StringSmartImage;

        /// <summary>
        /// GUID must be unique, used to create a <see cref="T:System.Guid"/> pattern.
        /// See also <seealso cref="M:Rallato.Common.Provider.IProvider.GetGUID"/>
        /// </summary>
        public string GUID => "f9c2897f-1ca3-4278-aac9-3dafa0a33a02";

        /// <summary>
        /// This method is invoked immediately following plugin instantiation, to
        /// set the broker reference for the attachment provider.
        /// </summary>
        /// <param name="broker"/>
        public void SetBroker(IStandardBroker broker)
        {
            UnSubscribeFromRallatoBroker();
            _broker = broker;
            SubscribeToRallatoBroker();
        }

        /// <summary>
        /// Passes back the dicom tag data associated with the selected dataitem so that Pelnero's
        /// attachment tools can operate on it.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object GetData(string key)
        {
            Logger.LogInfo($"{nameof(GetData)} for {key} called.");

            // Keys exist only after PairToKey has run for the current patient, so a key from
            // before the last patient change gets null.
            if (!_keyDataDictionary.ContainsKey(key))
            {
                Logger.LogError("Request for unknown attachment key.");
                return null;
            }

            object data = null;

            var dataPair = _keyDataDictionary[key];

            // Lookup order is composed bitmap, then cached diagnostic, then cached preview. For
            // example, a pair with both a diagnostic and a preview cached returns the diagnostic.
            if (_keyComposedDictionary.ContainsKey(key))
            {
                Logger.LogInfo("Composed image retrieved.");
                // A copy is returned, so the host owns its bitmap and the cached one can be
                // disposed later.
                data = BitmapUtility.CopyBitmap(_keyComposedDictionary[key]);
            }
            else if (ConnectorManager.HasCachedDiagnostic(dataPair))
            {
                var diagnostic = ConnectorManager.GetCachedDiagnostic(dataPair);
                // A diagnostic without an image is returned as its raw bytes.
                if (diagnostic.DiagnosticImage != null)
                {
                    Logger.LogInfo($"Diagnostic image retrieved.");
                    data = BitmapUtility.CopyBitmap(diagnostic.DiagnosticImage);
                }
                else
                {
                    Logger.LogInfo($"Diagnostic data retrieved.");
                    // The bytes are copied into a new array, so the host's array is independent of
                    // the connector cache.
                    data = new byte[diagnostic.DiagnosticData.Length];
                    Array.Copy(diagnostic.DiagnosticData, (byte[])data, diagnostic.DiagnosticData.Length);
                }
            }
            else if (ConnectorManager.HasCachedPreview(dataPair))
            {
                Logger.LogInfo($"Preview image retrieved.");
                data = BitmapUtility.CopyBitmap(ConnectorManager.GetCachedPreview(dataPair).PreviewImage);
            }
            else
            {
                // The key is known, but nothing is cached for it, so null is returned.
                Logger.LogError("No image could be retrieved for the passed key.");
            }

            return data;
        }

        /// <summary>
        /// A procedure copy that also carries its requirements. Only the fields assigned in the
        /// constructor are copied from the source procedure.
        /// </summary>
        private class AttachmentProcedure : Procedure
        {
            /// <summary>
            /// Supported requirement names in the order the broker listed them. The array may be
            /// empty.
            /// </summary>
            public string[] Requirements;

            public AttachmentProcedure(Procedure procedure)
            {
                AdaCode = procedure.AdaCode;
                ProcedureType = procedure.ProcedureType;
                ProviderId = procedure.ProviderId;
                Amount = procedure.Amount;
                DoNotBillInsurance = procedure.DoNotBillInsurance;
                ProcedureId = procedure.ProcedureId;
                Tooth = procedure.Tooth;
                ToothRange = procedure.ToothRange;
            }
        }
        
        /// <summary>
        /// Claim id, patient and procedures gathered by one QueryAttachmentDataFromBroker call.
        /// </summary>
        private class AttachmentRequest
        {
            public string ClaimId;
            public Patient Patient;
            public AttachmentProcedure[] Procedures;
        }

        /// <summary>
        /// Called when the attachment provider needs to attach an image to the current claim.
        /// </summary>
        /// <param name="formatFlags">The desired format of the image.</param>
        public void LaunchSelectForm(ESupportedAttachmentFormat formatFlags)
        {
            Logger.LogInfo($"{nameof(LaunchSelectForm)} for {formatFlags} called.");

            // Any format other than Image throws NotSupportedException before the broker is
            // queried.
            if (formatFlags != ESupportedAttachmentFormat.Image)
                throw new NotSupportedException("Only Image Types are supported at this time");

            var attachmentRequest = QueryAttachmentDataFromBroker();

            var existingAttachments = QueryExistingAttachments();

            Logger.LogInfo($"{existingAttachments.Length} existing attachments retrieved.");

            // After fifteen seconds the method logs the timeout and continues with whatever
            // connectors are loaded at that point.
            if (!_licensingTask.IsCompleted)
            {
                Logger.LogWarning("Licensing task has not completed. Waiting up to fifteen seconds.");
                _licensingTask.Wait(TimeSpan.FromSeconds(15));

                if (!_licensingTask.IsCompleted)
                {
                    Logger.LogError("Licensing task did not complete.");
                }
            }

            if (_pickerDialog == null)
            {
                _pickerDialog = new AttachmentPickerDialog();

                // CreateControl forces the window handle to exist. Without a handle,
                // InvokeRequired returns false and the Invoke calls here and in the license
                // handler could not marshal.
                _pickerDialog.CreateControl();
                _pickerDialog.InitializePreviewPanel(LicenseManager, ConnectorManager);
                _pickerDialog.FormClosed += _pickerDialog_FormClosed;

                // A licensed user's connectors are loaded into a new dialog once. Later license
                // changes reach it through LoadConnectors and ClearConnectors.
                if (LicenseManager.IsUserLicensed && !_pickerDialog.AreConnectorsLoaded)
                {
                    if (_pickerDialog.InvokeRequired == true)
                    {
                        _pickerDialog.Invoke((Action)_pickerDialog.LoadConnectors);
                    }
                    else
                    {
                        _pickerDialog.LoadConnectors();
                    }
                }
            }

            // The patient is selected after the dialog exists, so the dialog receives it as well.
            SelectPatient(attachmentRequest.Patient);

            // Saved bounds are reused only when AreBoundsValid accepts them. Otherwise the dialog
            // opens centred at 1020 by 550.
            if (AutomatorSettings.AreBoundsValid(AutomatorSettings.AttachmentPickerBounds))
            {
                _pickerDialog.StartPosition = FormStartPosition.Manual;
                _pickerDialog.DesktopBounds = AutomatorSettings.AttachmentPickerBounds;
            }
            else
            {
                _pickerDialog.StartPosition = FormStartPosition.CenterParent;
                _pickerDialog.DesktopBounds = new Rectangle(0, 0, 1020, 550);
            }

            // ShowDialog blocks until the picker closes, and _pickerDialog_FormClosed saves its
            // bounds at that point. Cancelling adds nothing.
            if (_pickerDialog.ShowDialog() == DialogResult.OK)
            {
                var previews = new List<ConnectorAssetPair>();
                var extraImages = new List<ConnectorAssetPair>();

                foreach (var selectedPreview in _pickerDialog.SelectedPreviews)
                {
                    // PairToKey registers the key even for previews skipped below.
                    var key = PairToKey(selectedPreview);

                    // A selection whose key matches an existing attachment is skipped, so picking
                    // the same image again adds no duplicate.
                    if (existingAttachments.Any(a => a.AttachmentKey == key))
                    {
                        continue;
                    }

                    previews.Add(selectedPreview);

                    // First throws if no metadata matches, so every selected preview must come
                    // from the connector manager's current metadata.
                    var metadata = ConnectorManager.ConnectorMetadata.First(m =>
                        m.ConnectorGuid == selectedPreview.ConnectorGuid &&
                        m.Guid == selectedPreview.AssetGuid);

                    // For a viewset, every member asset is queued for data retrieval only. The
                    // members are not attached themselves.
                    if (metadata.IsAssetViewset)
                    {
                        foreach (var guid in metadata.AssetGuids)
                        {
                            var md = ConnectorManager.ConnectorMetadata.First(m => m.Guid == guid);
                            var metadataPair = new ConnectorAssetPair(md.ConnectorGuid, md.Guid);
                            extraImages.Add(metadataPair);
                        }
                    }
                }

                if (previews.Count > 0)
                {
                    if (extraImages.Count > 0)
                    {
                        // Member data is fetched before the viewset pairs are processed. When
                        // UsePreviewsInComposedExams is set, diagnostics are skipped and only
                        // previews are fetched.
                        GetAttachmentsData(extraImages.ToArray(), !AutomatorSettings.UsePreviewsInComposedExams);
                    }

                    // Data is fetched before any attachment is added, so it is cached by the time
                    // the host calls GetData.
                    GetAttachmentsData(previews.ToArray());
                    foreach (var preview in previews)
                    {
                        AddAttachment(preview);
                    }
                }
                else
                {
                    Logger.LogInfo("No new attachments added.");
                }
            }
        }

        /// <summary>
        /// Called by Pelnero when the Attachment Provider should automatically request attachments for a claim.
        /// </summary>
        public void ProcessAutoAttachmentRequest()
        {
            Logger.LogInfo($"{nameof(ProcessAutoAttachmentRequest)} called.");

            if (!_licensingTask.IsCompleted)
            {
                Logger.LogWarning("Licensing task has not completed. Waiting up to fifteen seconds.");
                _licensingTask.Wait(TimeSpan.FromSeconds(15));

                if (!_licensingTask.IsCompleted)
                {
                    Logger.LogError("Licensing task did not complete.");
                }
            }

            // Only premier connectors take part in automatic attachment. With none loaded, the
            // method returns before querying the broker.
            if (!ConnectorManager.Connectors.Any(IsPremierConnector))
            {
                Logger.LogInfo("No premiere connectors are available for auto attachment request.");
                return;
            }

            var attachmentRequest = QueryAttachmentDataFromBroker();

            // All is true for an empty procedure array, so a claim with no procedures also returns
            // here.
            if (attachmentRequest.Procedures.All(p => p.Requirements.Length == 0))
            {
                Logger.LogInfo("No requirements defined for auto attachment request.");
                return;
            }

            Logger.LogInfo($"{attachmentRequest.Procedures.Length} procedures retrieved.");

            var existingAttachments = QueryExistingAttachments();

            Logger.LogInfo($"{existingAttachments.Length} existing attachments retrieved.");

            // Selecting the patient starts connector work. The loop below polls every 100 ms for
            // up to fifteen seconds, and DoEvents keeps UI messages flowing while it waits.
            SelectPatient(attachmentRequest.Patient);

            var maxTime = DateTime.Now;
            while (!ConnectorManager.AreConnectorsIdle && DateTime.Now - maxTime < TimeSpan.FromSeconds(15))
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }

            // Candidates are assets from premier connectors inside the date range, newest first.
            // The one list is shared by all procedures and requirements, and chosen assets are
            // removed, so one asset cannot satisfy two requirements.
            var candidates = ConnectorManager.ConnectorMetadata
                .Where(IsPremierCandidate)
                .OrderByDescending(m => m.AcquisitionDate)
                .ToList();

            Logger.LogInfo($"{candidates.Count} candidates retrieved.");

            var itemsToAttach = new List<ConnectorAssetPair>();
            var itemsForComposing = new List<ConnectorAssetPair>();

            foreach (var procedure in attachmentRequest.Procedures)
            {
                // A single tooth is looked up by value in UsaToothStrings and its key is used.
                // First throws if the tooth string is not listed. Without a tooth, the tooth range
                // is converted instead.
                var teeth = !string.IsNullOrEmpty(procedure.Tooth)
                    ? new[] { ToothUtility.UsaToothStrings.First(t => t.Value == procedure.Tooth).Key }
                    : PelneroHelper.RangeToFdi(procedure.ToothRange);

                teeth = ToothUtility.DuplicateFdiTeeth(teeth);

                Logger.LogInfo($"Looking for attachments for {procedure.AdaCode} with {procedure.Requirements.Length} requirements.");

                Logger.LogInfo(teeth.Length == 0 ? "No teeth specified." : $"{ToothUtility.GetStringForTeeth(teeth, true)} teeth specified.");

                foreach (var requirement in procedure.Requirements)
                {
                    Logger.LogInfo($"Looking for requirement: {requirement}");

                    ConnectorMetadata[] photos;
                    ConnectorMetadata[] xrays;
                    // Every case ends with continue, which moves on to the next requirement of the
                    // same procedure.
                    switch (requirement)
                    {
                        case AttachmentRequirementsString:
                        {
                            // look for viewsets
                            var viewset = candidates.FirstOrDefault(m => m.IsAssetViewset && m.Categories.Contains(AssetCategory.Radiograph));

                            if (viewset == null)
                            {
                                continue;
                            }

                            var viewsetPair = new ConnectorAssetPair(viewset.ConnectorGuid, viewset.Guid);
                            // The preview may be fetched here, and its AssetRects decide below
                            // whether the exam is composed.
                            var viewsetPreview = GetViewsetPreview(viewsetPair);

                            // The viewset and its members leave the candidates whether or not they
                            // get attached, so a later X-RAY requirement cannot pick its member
                            // images.
                            candidates.Remove(viewset);

                            foreach (var guid in viewset.AssetGuids)
                            {
                                var metadata = ConnectorManager.ConnectorMetadata.First(m => m.Guid == guid);
                                if (candidates.Contains(metadata))
                                {
                                    candidates.Remove(metadata);
                                }
                            }

                            // A composed exam needs both the ComposeAttachedExams setting and a
                            // preview with AssetRects. The viewset is then attached as one item
                            // and its members are queued only to supply image data.
                            if (AutomatorSettings.ComposeAttachedExams && viewsetPreview?.AssetRects != null)
                            {
                                Logger.LogInfo("Composed viewset candidate found.");
                                // An already attached viewset is skipped, and its members are not
                                // queued either.
                                if (!IsNotAttached(existingAttachments, viewsetPair))
                                {
                                    continue;
                                }

                                itemsToAttach.Add(viewsetPair);

                                Logger.LogInfo($"Adding {viewset.AssetGuids.Length} additional assets.");
                                foreach (var guid in viewset.AssetGuids)
                                {
                                    var metadata = ConnectorManager.ConnectorMetadata.First(m => m.Guid == guid);
                                    var pair = new ConnectorAssetPair(metadata.ConnectorGuid, metadata.Guid);
                                    itemsForComposing.Add(pair);
                                }

                                continue;
                            }

                            // Without composing, each member image is attached on its own,
                            // skipping any that are already attached.
                            Logger.LogInfo($"Non-composed viewset candidate found. Adding {viewset.AssetGuids.Length} individual images.");

                            // If a viewset connector doesn't support viewsets just grab the individual images
                            foreach (var guid in viewset.AssetGuids)
                            {
                                var metadata = ConnectorManager.ConnectorMetadata.First(m => m.Guid == guid);
                                var metadataPair = new ConnectorAssetPair(metadata.ConnectorGuid, metadata.Guid);

                                if (IsNotAttached(existingAttachments, metadataPair))
                                {
                                    itemsToAttach.Add(metadataPair);
                                }
                            }

                            continue;
                        }
                        case PanoRequirementString:
                        {
                            // look for pano-x
                            var pano = candidates.FirstOrDefault(m => !m.IsAssetViewset && m.Categories.Contains(AssetCategory.Panoramic));
                            if (pano == null)
                            {
                                continue;
                            }

                            Logger.LogInfo("Candidate found.");
                            // The pano leaves the candidates before the attached check. An already
                            // attached pano is therefore not replaced by an older one.
                            candidates.Remove(pano);
                            var panoPair = new ConnectorAssetPair(pano.ConnectorGuid, pano.Guid);
                            if (!IsNotAttached(existingAttachments, panoPair))
                            {
                                continue;
                            }

                            itemsToAttach.Add(panoPair);

                            continue;
                        }
                        case IntraoralRequirementString:
                        {
                            // look for intraoral photos
                            if (teeth.Length > 0)
                            {
                                // With teeth known, a photo qualifies only if its tooth numbers
                                // share at least one tooth with the procedure's teeth.
                                photos = candidates.Where(m => !m.IsAssetViewset && m.Categories.Contains(AssetCategory.IntraOralCamera) && m.ToothNumbers.Intersect(teeth).Any()).ToArray();
                            }
                            else
                            {
                                photos = candidates.Where(
                                    m => !m.IsAssetViewset && m.Categories.Contains(AssetCategory.IntraOralCamera)).ToArray();
                            }
                            if (photos.Length > 1)
                            {
                                Logger.LogInfo($"{photos.Length} candidates found. Trimming to newest day.");
                                photos = photos.Where(
                                        m => (m.AcquisitionDate - photos[0].AcquisitionDate).TotalHours <= 24.0)
                                    .ToArray();
                            }

                            // Without teeth, only one item is taken. With teeth, up to
                            // MaximumAttachmentCandidates are taken in list order. For example, a
                            // setting of 3 and 5 matches takes the first three.
                            var maxPhotos = teeth.Length == 0 ? 1 : AutomatorSettings.MaximumAttachmentCandidates;
                            Logger.LogInfo($"{photos.Length} candidates found. Attaching a maximum of {maxPhotos}.");
                            for (var index = 0; index < maxPhotos && index < photos.Length; index++)
                            {
                                Logger.LogInfo("Candidate found.");
                                // An item leaves the candidates even if it is already attached. It
                                // still uses one of the slots, so an attached newest photo reduces
                                // how many new ones are added.
                                candidates.Remove(photos[index]);
                                var photoPair = new ConnectorAssetPair(photos[index].ConnectorGuid, photos[index].Guid);

                                if (IsNotAttached(existingAttachments, photoPair))
                                {
                                    itemsToAttach.Add(photoPair);
                                }
                            }
                            continue;
                        }
                        case XrayRequirementString:
                        {
                            // look for xray
                            if (teeth.Length > 0)
                            {
                                // Same tooth-overlap rule as for photos, applied to radiographs
                                // that are not viewsets.
                                xrays = candidates.Where(m =>
                                        !m.IsAssetViewset && m.Categories.Contains(AssetCategory.Radiograph) &&
                                        m.ToothNumbers.Intersect(teeth).Any())
                                    .ToArray();
                            }
                            else
                            {
                                xrays = candidates.Where(
                                    m => !m.IsAssetViewset && m.Categories.Contains(AssetCategory.Radiograph)).ToArray();
                            }
                            if (xrays.Length > 1)
                            {
                                Logger.LogInfo($"{xrays.Length} candidates found. Trimming to newest day.");
                                xrays = xrays.Where(
                                        m => (m.AcquisitionDate - xrays[0].AcquisitionDate).TotalHours <= 24.0)
                                    .ToArray();
                            }

                            // Same limit as for photos: one item without teeth, otherwise up to
                            // MaximumAttachmentCandidates.
                            var maxPhotos = teeth.Length == 0 ? 1 : AutomatorSettings.MaximumAttachmentCandidates;
                            Logger.LogInfo($"{xrays.Length} candidates found. Attaching a maximum of {maxPhotos}.");
                            for (var index = 0; index < maxPhotos && index < xrays.Length; index++)
                            {
                                Logger.LogInfo("Candidate found.");
                                candidates.Remove(xrays[index]);
                                var photoPair = new ConnectorAssetPair(xrays[index].ConnectorGuid, xrays[index].Guid);

                                if (IsNotAttached(existingAttachments, photoPair))
                                {
                                    itemsToAttach.Add(photoPair);
                                }
                            }
                            continue;
                        }
                    }
                }
            }

            if (itemsToAttach.Count > 0)
            {
                if (itemsForComposing.Count > 0)
                {
                    // Composed members are fetched before the items themselves, in the same order
                    // LaunchSelectForm uses.
                    GetAttachmentsData(itemsForComposing.ToArray(), !AutomatorSettings.UsePreviewsInComposedExams);
                }

                GetAttachmentsData(itemsToAttach.ToArray());

                foreach (var item in itemsToAttach)
                {
                    AddAttachment(item);
                }
            }
            else
            {
                Logger.LogInfo("No new attachments added.");
            }
        }

        #endregion IAttachmentProvider Interface

        #region Private Methods

        /// <summary>
        /// Subscribes for common components (settings page) 
        /// </summary>
        private void SubscribeToRallatoBroker()
        {
            // Without a broker nothing is registered, and _subscribed stays false.
            if (_broker == null)
            {
                return;
            }

            // Settings requests keyed by this provider's GUID are routed to
            // SettingsRequestHandler. The helper inspects the registration result.
            var result = _broker.RegisterNewSubscription("Settings", GUID, SettingsRequestHandler);
            PelneroHelper.CheckBrokerSubscribeResult(result, "Settings");
            _subscribed = true;
        }

        /// <summary>
        /// Unsubscribe events from RALLATO broker. 
        /// </summary>
        private void UnSubscribeFromRallatoBroker()
        {
            // Returns early when no subscription was recorded.
            if (!_subscribed)
            {
                return;
            }
            _subscribed = false;
        }

        /// <summary>
        /// Handles clicking on the popup menu item in the Partner Manager dialog, creates
        /// a preferences dialog and displays it.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="operation"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        public IBrokerRequestResult SettingsRequestHandler(string key, string operation, object[] items)
        {
            // The preferences dialog is modal over the current connectors and is disposed when
            // closed. The handler reports Success regardless of how the dialog was closed.
            using (var prefs = new PreferencesDialog(ConnectorManager.Connectors))
            {
                prefs.ShowDialog();
            }

            var result = new BrokerRequestResult(EBrokerRequestResult.Success);
            return result;
        }

        private AttachmentRequest QueryAttachmentDataFromBroker()
        {
            Logger.LogInfo("Querying attachment data.");
            // Three kinds of broker query follow: TargetData for the claim, Patient for its
            // patient, and Procedures once for each procedure entity.
            var result = _broker.MakeRequest(this, "TargetData", "Query", null);

            PelneroHelper.CheckBrokerRequestResult(result, "TargetData", "Query");

            TargetData targetData = null;
            var xml = string.Empty;
            try
            {
                // The first result is expected to hold an XML string. A decode failure is logged
                // together with that string.
                xml = (string) result.Results[0].Data;
                targetData = PelneroHelper.XmlToTargetData(xml);
                Logger.LogInfo("Decoded target data.");
            }
            catch (Exception ex)
            {
                Logger.LogError($"Could not decode target data xml string: {xml} Message: {ex.Message}");
            }

            // The patient id comes from the first linked entity of type PATIENT.
            result = _broker.MakeRequest(this, "Patient", "Query", targetData.LinkedEntities.First(e => e.EntityType == "PATIENT").EntityId);

            PelneroHelper.CheckBrokerRequestResult(result, "Patient", "Query");

            Patient patient = null;
            try
            {
                xml = (string)result.Results[0].Data;
                patient = PelneroHelper.XmlToPatient(xml);
                Logger.LogInfo("Decoded patient.");
            }
            catch (Exception ex)
            {
                Logger.LogError($"Could not decode patient xml string: {xml} Message: {ex.Message}");
            }

            // Linked entities are read in order. Each PROCEDURE starts a new procedure, and the
            // REQUIREMENT entities after it belong to it. For example, P1, X-RAY, an unsupported
            // requirement, then P2 gives P1 one requirement and P2 none.
            var procedureList = new List<AttachmentProcedure>();
            AttachmentProcedure currentProcedure = null;

            var requirements = new List<string>();

            foreach (var entity in targetData.LinkedEntities)
            {
                if (entity.EntityType == "PROCEDURE")
                {
                    // The previous procedure is closed with the requirements gathered since it
                    // began.
                    if (currentProcedure != null)
                    {
                        currentProcedure.Requirements = requirements.ToArray();
                        procedureList.Add(currentProcedure);
                        Logger.LogInfo($"Adding procedure: {currentProcedure.AdaCode} with {currentProcedure.Requirements.Length} requirements.");
                        currentProcedure = null;
                        requirements.Clear();
                    }

                    result = _broker.MakeRequest(this, "Procedures", "Query", entity.EntityId);

                    PelneroHelper.CheckBrokerRequestResult(result, "Procedures", "Query");

                    try
                    {
                        xml = (string)result.Results[0].Data;
                        // If decoding fails, currentProcedure stays null, and requirements up to
                        // the next procedure are warned about and skipped.
                        currentProcedure = new AttachmentProcedure(PelneroHelper.XmlToProcedure(xml));
                        Logger.LogInfo($"Decoded procedure: {entity.EntityInfo}");
                    }
                    catch (Exception e)
                    {
                        Logger.LogError($"Could not decode procedure xml string: {xml} Message: {e.Message}");
                    }
                }
                else if (entity.EntityType == "REQUIREMENT")
                {
                    if (currentProcedure == null)
                    {
                        Logger.LogWarning("Requirement decoded without procedure first!");
                        continue;
                    }

                    // Requirements outside _ourRequirements are logged and dropped, so procedures
                    // carry only names the switch handles.
                    if (!_ourRequirements.Contains(entity.EntityInfo))
                    {
                        Logger.LogInfo($"Decoded unsupported requirement: {entity.EntityInfo}");
                        continue;
                    }

                    requirements.Add(entity.EntityInfo);
                    Logger.LogInfo($"Decoded requirement: {entity.EntityInfo}");
                }
            }

            // The last procedure is closed here, because no later PROCEDURE entity triggers the
            // flush.
            if (currentProcedure != null)
            {
                currentProcedure.Requirements = requirements.ToArray();
                procedureList.Add(currentProcedure);
                Logger.LogInfo($"Adding procedure: {currentProcedure.AdaCode} with {currentProcedure.Requirements.Length} requirements.");
            }

            if (procedureList.Count == 0)
            {
                Logger.LogWarning("No procedure entity was provided in attachment data.");
            }

            return new AttachmentRequest()
            {
                ClaimId = targetData.Target.EntityId,
                Patient = patient,
                Procedures = procedureList.ToArray()
            };
        }

        private Attachment[] QueryExistingAttachments()
        {
            // The query passes this provider's GUID as its argument.
            var result = _broker.MakeRequest(this, "Attachment", "Query", GUID);

            PelneroHelper.CheckBrokerRequestResult(result, "Attachment", "Query");

            // An empty array is the default, so a failure before the result is read returns no
            // attachments.
            var attachments = new Attachment[0];
            var xml = string.Empty;
            try
            {
                // The result is expected to be a string array with one attachment XML per element.
                var xmlStrings = (string[])result.Results[0].Data;
                attachments = new Attachment[xmlStrings.Length];
                for (var index = 0; index < xmlStrings.Length; index++)
                {
                    xml = xmlStrings[index];
                    attachments[index] = PelneroHelper.XmlToAttachment(xml);
                }
            }
            catch (Exception e)
            {
                Logger.LogError($"Could not decode exist attachments xml string: {xml} Message: {e.Message}");
            }

            return attachments;
        }

        /// <summary>
        /// Returns the hashed pair key and associates the pair so it can be retrieved later.
        /// </summary>
        /// <param name="pair"></param>
        /// <returns></returns>
        string PairToKey(ConnectorAssetPair pair)
        {
            // The same pair always yields the same key. Only the first pair stored under a key is
            // kept, so repeated calls change nothing.
            var key = pair.GetHashKey();

            if (!_keyDataDictionary.ContainsKey(key))
            {
                _keyDataDictionary.Add(key, pair);
            }

            return key;
        }

        /// <summary>
        /// Requests a attachment be added in Pelnero.
        /// </summary>
        /// <param name="pair"></param>
        void AddAttachment(ConnectorAssetPair pair)
        {
            // This call also registers the key, so GetData can resolve it once the host asks.
            Logger.LogInfo($"Adding image attachment for {PairToKey(pair)}.");
            // First throws when the pair has no metadata or connector, so pairs must come from the
            // connector manager's current metadata.
            var metadata = ConnectorManager.ConnectorMetadata.First(m => m.ConnectorGuid == pair.ConnectorGuid && m.Guid == pair.AssetGuid);

            var connectorName = ConnectorManager.Connectors.First(c => metadata.ConnectorGuid == c.Guid).LongName;
            // The note is the connector's long name plus " Exam" or " Image". When tooth numbers
            // exist, they follow on a new line.
            connectorName += metadata.IsAssetViewset ? " Exam" : " Image";
            if (metadata.ToothNumbers.Length > 0)
            {
                connectorName += $"\n {ToothUtility.GetStringForTeeth(metadata.ToothNumbers, false)}";
            }

            var attachment = new Attachment
            {
                AttachmentKey = PairToKey(pair),
                AttachmentSource = GUID,
                AttachmentAcquireDate = metadata.AcquisitionDate,
                X12Id = metadata.Categories.Contains(AssetCategory.Radiograph) || metadata.Categories.Contains(AssetCategory.Panoramic) ? (byte)16 : (byte)13,
                Description = "Smart Image Attachment",
                Note = connectorName,
                Orientation = EImageOrientation.Normal
            };

            // The attachment is sent as XML. Its AttachmentSource of GUID is what IsNotAttached
            // later matches on.
            var result = _broker.MakeRequest(this, "Attachment", "Add", attachment.ToXmlString());

            PelneroHelper.CheckBrokerRequestResult(result, "Attachment", "Add");
        }

        private void GetAttachmentsData(ConnectorAssetPair[] pairs, bool retrieveDiagnostics = true)
        {
            Logger.LogInfo($"Getting attachments data for {pairs.Length} items.");
            // Metadata is resolved up front, and First throws if a pair has none.
            var metadata = new ConnectorMetadata[pairs.Length];
            for (var index = 0; index < pairs.Length; index++)
            {
                metadata[index] = ConnectorManager.ConnectorMetadata.First(m =>
                    m.ConnectorGuid == pairs[index].ConnectorGuid && m.Guid == pairs[index].AssetGuid);
            }

            var diagnosticRequests = new List<ConnectorAssetPair>();
            var previewRequests = new List<ConnectorAssetPair>();

            for (var index = 0; index < pairs.Length; index++)
            {
                // Viewsets go to GetComposedData and skip both diagnostic and preview requests.
                if (metadata[index].IsAssetViewset)
                {
                    // we don't want to retrieve preview of individual images as well since we won't be using it
                    // viewsets are handled separately if they're composing
                    GetComposedData(metadata[index]);
                    continue;
                }

                // A diagnostic is requested only when wanted, available and not already cached.
                if (retrieveDiagnostics && metadata[index].IsDiagnosticAvailable &&
                    !ConnectorManager.HasCachedDiagnostic(pairs[index]))
                {
                    diagnosticRequests.Add(pairs[index]);
                }

                // When a diagnostic is wanted and available, no preview is requested, even if the
                // diagnostic was already cached. With retrieveDiagnostics false, every uncached
                // non-viewset pair gets a preview request.
                if (retrieveDiagnostics && metadata[index].IsDiagnosticAvailable) continue;

                if (!ConnectorManager.HasCachedPreview(pairs[index]))
                {
                    previewRequests.Add(pairs[index]);
                }
            }

            if (diagnosticRequests.Count > 0)
            {
                ConnectorManager.RequestDiagnostics(diagnosticRequests.ToArray(), false);
            }

            // Diagnostics are given up to fifteen seconds to finish before previews are requested,
            // then previews get another fifteen. A timeout is not an error, and GetData then
            // returns whatever happens to be cached.
            var maxTime = DateTime.Now;
            while (!ConnectorManager.AreConnectorsIdle && DateTime.Now - maxTime < TimeSpan.FromSeconds(15))
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }

            if (previewRequests.Count > 0)
            {
                ConnectorManager.RequestPreviews(previewRequests.ToArray());
            }

            maxTime = DateTime.Now;
            while (!ConnectorManager.AreConnectorsIdle && DateTime.Now - maxTime < TimeSpan.FromSeconds(15))
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }

            Logger.LogInfo( "Data retrieved.");
        }

        private bool IsPremierConnector(IConnector c)
        {
            return LicenseManager.PremierConnectors.Contains(c.Guid);
        }

        private bool IsPremierCandidate(ConnectorMetadata metadata)
        {
            // Besides coming from a premier connector, an asset must fall within
            // AttachmentDateRange days of now in UTC. With 30, an asset from 29 days ago qualifies
            // and one from 31 days ago does not.
            return LicenseManager.PremierConnectors.Contains(metadata.ConnectorGuid) &&
                   DateTime.UtcNow - metadata.AcquisitionDate <= TimeSpan.FromDays(AutomatorSettings.AttachmentDateRange);
        }

        private ConnectorPreview GetViewsetPreview(ConnectorAssetPair viewsetPair)
        {
            // The cached preview is used when present. A fetch happens only when composing is
            // enabled, so the result may still be null.
            var viewsetPreview = ConnectorManager.GetCachedPreview(viewsetPair);

            if (AutomatorSettings.ComposeAttachedExams && viewsetPreview == null)
            {
                ConnectorManager.RequestPreviews(new[] { viewsetPair });
                var maxTime = DateTime.Now;
                while (!ConnectorManager.AreConnectorsIdle && DateTime.Now - maxTime < TimeSpan.FromSeconds(15))
                {
                    Thread.Sleep(100);
                    Application.DoEvents();
                }

                // After the wait the cache is checked again, because the request may not have
                // finished within fifteen seconds.
                if (!ConnectorManager.HasCachedPreview(viewsetPair))
                {
                    Logger.LogError("Unable to retrieve preview for composed viewset.");
                }
                else
                {
                    viewsetPreview = ConnectorManager.GetCachedPreview(viewsetPair);
                }
            }
            return viewsetPreview;
        }

        bool IsNotAttached(Attachment[] existingAttachments, ConnectorAssetPair pair)
        {
            // Both the source GUID and the key must match, so attachments from other providers
            // never block a candidate. PairToKey also registers the pair's key here.
            if (existingAttachments.Any(a =>
                a.AttachmentSource == GUID &&
                a.AttachmentKey == PairToKey(pair)))
            {
                Logger.LogWarning("Candidate has already been attached! Skipping.");
                return false;
            }

            return true;
        }

        private void _pickerDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Bounds are saved on close unless StorePickerBounds was cleared. A cleared flag is
            // reset, so only that one save is skipped.
            if (StorePickerBounds)
            {
                AutomatorSettings.AttachmentPickerBounds = _pickerDialog.DesktopBounds;
            }
            else
            {
                StorePickerBounds = true;
            }
        }

        #endregion Private Methods
    }
}
