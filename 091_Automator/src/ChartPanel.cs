/*
 * Embeds a preview panel in a host chart form through IStandardFormPlugIn and ties it to
 * connectors, licensing, an AI client and the host broker. The constructor builds the services in
 * order and starts the license, preset and AI checks in the background. A license update loads
 * connectors, and setting Broker subscribes to host notifications and adds toolbar buttons.
 * Notifications set the shared Patient and open the diagnostic, Most Recent, Peek and acquisition
 * dialogs, whose preview, diagnostic and AI requests go out through the RequestUncached methods
 * and return through manager events. Three timers keep the dialogs in step with the host form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using BitFactory.Logging;
using Rallato.Common;
using Rallato.Common.Broker;
using Rallato.Common.Forms;
using Automator.Connector;
using Automator.Controls;
using Automator.Pelnero;
using Patient = Automator.Pelnero.Patient;
using Automator.Dialogs;
using Automator.Utility;
using Automator.Sydatra;
using System.Diagnostics;

#pragma warning disable 618

namespace Automator
{
    public partial class ChartPanel : UserControl, IStandardFormPlugIn
    {
        /// <summary>
        /// Builds the services in dependency order: LicenseManager needs ConnectorManager and
        /// PelneroHelper, SydatraClient needs LicenseManager, and the preview panel needs all
        /// three. The three Task.Run calls at the end are started and not awaited. The constructor
        /// therefore returns to the host before presets, license or AI state are known, and their
        /// results arrive later through continuations and events.
        /// </summary>
        public ChartPanel()
        {
            InitializeComponent();

            // ServicePointManager.SecurityProtocol is process-wide, so this choice of TLS versions
            // applies to later connections made through it anywhere in the process, not just the
            // ones this control opens.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // The logger is created and configured before the registration check, so even the
            // early-return run writes its log line.
            Logger = new CompositeLogger();
            ConfigureLogging();

            // The registration run returns before PelneroHelper, ConnectorManager, LicenseManager
            // and SydatraClient are created. The Broker setter and the broker handlers dereference
            // these, so they must not be reached in that run.
            if (AppDomain.CurrentDomain.FriendlyName.Contains("Automator Registration Helper"))
            {
                Logger.LogInfo("Registration run. Not loading connectors.");
                return;
            }

            PelneroHelper = new PelneroHelper(Logger);

            ConnectorManager = new ConnectorManager(Logger);
            // ConnectorManager events are hooked before any connector load can start. Loads start
            // from UpdateLicense, which the LicenseManager created next can trigger.
            ConnectorManager.MetadataComplete += _connectorManager_MetadataComplete;
            ConnectorManager.PreviewReady += _connectorManager_PreviewReady;
            ConnectorManager.DiagnosticReady += _connectorManager_DiagnosticReady;
            ConnectorManager.DiagnosticsComplete += _connectorManager_DiagnosticsComplete;
            ConnectorManager.AcquisitionOccurred += _connectorManager_AcquisitionOccurred;

            LicenseManager = new LicenseManager(Logger, ConnectorManager, PelneroHelper);
            // A license change clears and reloads the connectors through UpdateLicense. The
            // handler marshals to the UI thread because validation runs on a pool thread below.
            LicenseManager.LicenseUpdated += _licenseManager_LicenseUpdated;

            // Forces the window handle to exist now. Without a handle, InvokeRequired returns
            // false even on a worker thread, so the license and acquisition handlers would run UI
            // work off the UI thread instead of calling Invoke.
            CreateControl();

            SydatraClient = new SydatraClient(Logger, LicenseManager);
            SydatraClient.RequestAnalysisComplete += _sydatraClient_RequestAnalysisComplete;
            SydatraClient.RequestAnalysisErrored += _sydatraClient_RequestAnalysisErrored;
            SydatraClient.SubmitAnalysisComplete += _sydatraClient_SubmitAnalysisComplete;
            SydatraClient.SubmitAnalysisTimeout += _sydatraClient_SubmitAnalysisTimeout;
            SydatraClient.SubmitAnalysisErrored += _sydatraClient_SubmitAnalysisErrored;

            // The panel receives the same manager instances that the handlers in this class use,
            // so both work from one set of caches and license state.
            previewPanel.InitializePreviewPanel(LicenseManager, ConnectorManager, SydatraClient);

            // On application exit a selected patient is cleared, which closes the dialogs and
            // tells ConnectorManager and SydatraClient to drop the patient.
            Application.ApplicationExit += Application_ApplicationExit;

            // Returning here skips the preset load, the license validation and the AI start-up
            // below. The managers already exist, so the broker handlers can still run.
            if (!AutomatorSettings.DoesAutomatorPathExist(Logger))
            {
                Logger.LogError("The Pelnero common path could not be verified.");
                Automator.Utility.MessageBox.Show(Properties.Resources.StringCommonPathError, Properties.Resources.StringError, ParentForm);
                return;
            }

            // The presets load on a pool thread. The continuation is scheduled on the
            // synchronization context captured here on the constructing thread, so the message box
            // is shown from that thread. A false result means the presets could not be read.
            Task.Run(() =>
            {
                return AcquisitionPreset.LoadUserPresetsAsync(Logger);
            }).ContinueWith((task) =>
            {
                if (!task.Result)
                {
                    Automator.Utility.MessageBox.Show(Properties.Resources.StringPresetReadError, Properties.Resources.StringError, ParentForm);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());

            Task.Run(() =>
            {
                // Validation runs on a pool thread, so any LicenseUpdated raised from it reaches
                // _licenseManager_LicenseUpdated off the UI thread; that is why the handler checks
                // InvokeRequired.
                LicenseManager.ValidateLicense(forceNotification: true);
            });

            Task.Run(async () =>
            {
                // SydatraRead is created and processed only after ValidateLicense completes and
                // IsAIAvailable is true. Nothing observes this task, so an exception here does not
                // reach the constructor.
                await SydatraClient.ValidateLicense();
                if (SydatraClient.IsAIAvailable)
                {
                    SydatraRead sydatraRead = new SydatraRead(Logger, PelneroHelper, SydatraClient);
                    await sydatraRead.Process();
                }
            });
        }

        #region Helpers
        CompositeLogger Logger { get; }
        /// <summary>
        /// PelneroHelper through SydatraClient are assigned once in the constructor and stay null
        /// in the registration run, which returns before creating them.
        /// </summary>
        PelneroHelper PelneroHelper { get; }
        ConnectorManager ConnectorManager { get; }
        LicenseManager LicenseManager { get; }
        SydatraClient SydatraClient { get; }
        /// <summary>
        /// The current patient, or null when none is selected. PatientSelected sets it and
        /// PatientCleared resets it; dialogs, acquisitions, code posting and dentition updates read
        /// it.
        /// </summary>
        Patient Patient { get; set; }

        /// <summary>
        /// Set by AddConnectorsToToolbar and cleared by RemoveConnectorsFromToolbar. UpdateLicense
        /// checks it, so connector buttons already added by SubscribeToRallatoBroker are not added
        /// a second time.
        /// </summary>
        bool _areConnectorsAddedToToolbar = false;
        /// <summary>
        /// Provider id from the last decodable Provider Selection notification, or null until one
        /// arrives. The acquisition dialogs use it as the preselected provider.
        /// </summary>
        string _providerId;
        /// <summary>
        /// True only while PostCodes runs. Procedure Add notifications that arrive meanwhile are
        /// collected in _addedProcedures instead of driving posted-procedure detection.
        /// </summary>
        bool _addingProcedure = false;
        /// <summary>
        /// VALDETIA case state. _creatingValdetiaCase is set when an acquisition asks for a case.
        /// _preValdetiaCaseModels holds the STL and PLY models present before that acquisition.
        /// _valdetiaCaseModels holds the new models picked on the next successful metadata load.
        /// CreateValdetiaCase and PatientCleared reset all three.
        /// </summary>
        bool _creatingValdetiaCase = false;
        ConnectorMetadata[] _preValdetiaCaseModels;
        ConnectorMetadata[] _valdetiaCaseModels;
        /// <summary>
        /// Metadata snapshot used as the baseline for auto-showing AI candidates. Null means there
        /// is no baseline yet, so the next metadata load only records one.
        /// </summary>
        ConnectorMetadata[] _preAutoShowAIAssets;
        /// <summary>
        /// Guids of the acquisitions this panel requested. AcquisitionOccurred events that carry
        /// one of them are ignored, and the list is emptied when the patient is cleared.
        /// </summary>
        readonly List<string> _acquisitionRequests = new List<string>();
        /// <summary>
        /// Procedures the broker reports while PostCodes is adding codes. PostCodes clears the list
        /// before and after use.
        /// </summary>
        readonly List<Automator.Pelnero.Procedure> _addedProcedures = new List<Automator.Pelnero.Procedure>();

        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            if (Patient != null)
            {
                PatientCleared();
            }
        }

        void ConfigureLogging()
        {
            // Logs go to a trace logger and to a rolling file in the user app-data folder, with
            // the date placeholder in the pattern giving one file name per day. The FindLogger
            // guards keep a repeated call from adding another logger under the same name.
            string logfileDirectory = IniSettingsUtility.UserAppDataPath;
            if (Logger.FindLogger("TraceLogger") == null)
            {
                Logger.AddLogger("TraceLogger", new TraceLogger());
            }

            if (Logger.FindLogger("RollingFileLogger") == null)
            {
                Logger.AddLogger("RollingFileLogger",
                    new RollingFileLogger(new RollingFileLogger.RollOverDateStrategy(
                        Path.Combine(logfileDirectory, "Smart_Image_{timestamp:yyyy_MM_dd}.txt"))));
            }

            Logger.Application = "Smart Image Chart";
            Logger.LogInfo("Chart Panel initialized. Version: " + Assembly.GetExecutingAssembly().GetName().Version?.ToString());
            Logger.LogInfo("Operating system version string: " + Environment.OSVersion.VersionString);
            try
            {
                // Deletes log files whose creation time is at least 30 days old. A file created 31
                // days ago gives TotalDays 31 and is removed; one created 29.5 days ago is kept. A
                // failure to list or delete files is logged and does not stop start-up.
                string[] files = Directory.GetFiles(logfileDirectory, "Smart_Image_*.txt").Where((logfilePath) =>
                {
                    return (DateTime.Now - File.GetCreationTime(logfilePath)).TotalDays >= 30;
                }).ToArray();
                foreach (string file in files)
                {
                    File.Delete(file);
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e);
            }
        }

        /// <summary>
        /// The order matters. Dialogs close first because they hold connector metadata. Toolbar
        /// buttons are removed before ConnectorManager.ClearConnectors because
        /// RemoveConnectorsFromToolbar builds its delete requests from ConnectorManager.Connectors;
        /// if the connectors were cleared first, no buttons would be deleted.
        /// </summary>
        void ClearConnectors()
        {
            CloseDialogs(closePinned: true);

            RemoveConnectorsFromToolbar();

            ConnectorManager.ClearConnectors();
            previewPanel.ClearConnectors();
        }

        void UpdateLicense()
        {
            // Connectors are torn down on each license update whether the user is licensed or not,
            // so an unlicensed user is left with no connectors and no connector buttons.
            ClearConnectors();

            if (!LicenseManager.IsUserLicensed)
            {
                return;
            }

            // Loading runs on a pool thread, and the continuation returns to the UI thread to
            // update the panel, the toolbar and the patient selection. The continuation runs
            // whether or not the load faulted, because it checks AreConnectorsLoaded rather than
            // the task state.
            Task.Run(() =>
            {
                ConnectorManager.LoadConnectors(LicenseManager.LicensedConnectors, LicenseManager.LicensedAdditionalInfo);
            }).ContinueWith((task) =>
            {
                LicenseManager.Report();

                if (ConnectorManager.AreConnectorsLoaded)
                {
                    previewPanel.LoadConnectors();

                    // SubscribeToRallatoBroker may already have added the buttons if connectors loaded
                    // before the broker was set, so this guard prevents duplicate buttons.
                    if (!_areConnectorsAddedToToolbar)
                    {
                        AddConnectorsToToolbar();
                    }

                    if (Patient != null)
                    {
                        // ClearConnectors dropped the connectors that knew the current patient, so
                        // the reloaded ones are given the patient again.
                        ConnectorManager.SelectPatient(Patient);
                    }
                }
                else
                {
                    Logger.LogWarning("No connectors could be found.");
                }

                previewPanel.Refresh();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        void _licenseManager_LicenseUpdated(object sender, EventArgs e)
        {
            // LicenseUpdated can be raised from the pool-thread validation started in the
            // constructor. Invoke runs UpdateLicense on the UI thread and blocks the caller until
            // it returns.
            if (InvokeRequired)
            {
                Invoke(new Action(() => UpdateLicense()));
            }
            else
            {
                UpdateLicense();
            }
        }
        #endregion
        #region IStandardFormPlugIn interface members
        [Browsable(false)]
        public string Title => Properties.Resources.StringSmartImage;
        /// <summary>
        /// Converts the icon resource to a new Bitmap on each read.
        /// </summary>
        [Browsable(false)]
        public Image IconImage => Properties.Resources.Icon.ToBitmap();

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IStandardBroker Broker
        {
            get { return _broker; }
            set
            {
                // UnSubscribeFromRallatoBroker only resets the subscribed flag. It makes no broker
                // call.
                UnSubscribeFromRallatoBroker();
                _broker = value;
                SubscribeToRallatoBroker();
            }
        }

        /// <summary>
        /// The same string is the key OnShowImagesClick passes to the host toolbar's GetItem to
        /// find this plug-in's tool.
        /// </summary>
        [Browsable(false)]
        public string GUID => "281bfcd8-5af7-4017-82ff-aae0462c6fc0";

        [Browsable(false)]
        public List<EPelneroModule> Modules
        {
            // Built on first read and then cached. It holds every EPelneroModule value except
            // InvalidModule, in the order Enum.GetValues returns them.
            get
            {
                if (_modules != null)
                {
                    return _modules;
                }

                _modules = new List<EPelneroModule>();

                foreach (EPelneroModule module in Enum.GetValues(typeof(EPelneroModule)))
                {
                    if (module != EPelneroModule.InvalidModule)
                    {
                        _modules.Add(module);
                    }
                }

                return _modules;
            }
        }

        /// <summary>
        /// _subscribed records that SubscribeToRallatoBroker finished with a non-null broker.
        /// </summary>
        IStandardBroker _broker;
        List<EPelneroModule> _modules;
        bool _subscribed = false;

        void SubscribeToRallatoBroker()
        {
            // A null broker, as when the host clears Broker, leaves nothing subscribed and
            // _subscribed false.
            if (_broker == null)
            {
                return;
            }

            // Each topic is routed to a handler that receives the key, the operation name and the
            // item array. The result of each subscription is passed to CheckBrokerSubscribeResult
            // together with the topic name.
            bool success = _broker.SubscribeToNotify("Patient", RallatoPatientHandler);
            PelneroHelper.CheckBrokerSubscribeResult(success, "Patient");

            success = _broker.SubscribeToNotify("Provider", RallatoProviderHandler);
            PelneroHelper.CheckBrokerSubscribeResult(success, "Provider");

            success = _broker.SubscribeToNotify("Procedure", RallatoProcedureHandler);
            PelneroHelper.CheckBrokerSubscribeResult(success, "Procedure");

            success = _broker.SubscribeToNotify("PlugInButton", RallatoPlugInButtonHandler);
            PelneroHelper.CheckBrokerSubscribeResult(success, "PlugInButton");

            success = _broker.SubscribeToNotify("ChartingControl", RallatoChartingControlHandler);
            PelneroHelper.CheckBrokerSubscribeResult(success, "ChartingControl");

            success = _broker.SubscribeToNotify("Dentition", RallatoDentitionHandler);
            PelneroHelper.CheckBrokerSubscribeResult(success, "Dentition");

            // Each Name value must match a case in RallatoPlugInButtonHandler. Clicks report the Name
            // as items[0].
            IBrokerRequestResult brokerResult = _broker.MakeRequest(this, "PlugInButton", "Add",
                "<PlugInButton>" +
                    "<Glyph>" + Properties.Resources.Acquire.ToBase64String() + "</Glyph>" +
                    "<Name>Acquire</Name>" +
                    "<Text>Acquire</Text>" +
                    "<ToolTip>Acquire a 2D/3D or CAD/CAM Image</ToolTip>" +
                    "<Enabled>true</Enabled>" +
                    "<ToolBarKey>Plug In</ToolBarKey>" +
                "</PlugInButton>");
            PelneroHelper.CheckBrokerRequestResult(brokerResult, "PlugInButton", "Add");

            brokerResult = _broker.MakeRequest(this, "PlugInButton", "Add",
                "<PlugInButton>" +
                    "<Glyph>" + Properties.Resources.MostRecent.ToBase64String() + "</Glyph>" +
                    "<Name>MostRecent</Name>" +
                    "<Text>Most Recent</Text>" +
                    "<ToolTip>Show the Most Recent 2D/3D and CAD/CAM Images</ToolTip>" +
                    "<Enabled>true</Enabled>" +
                    "<ToolBarKey>Plug In</ToolBarKey>" +
                "</PlugInButton>");
            PelneroHelper.CheckBrokerRequestResult(brokerResult, "PlugInButton", "Add");

            brokerResult = _broker.MakeRequest(this, "PlugInButton", "Add",
                "<PlugInButton>" +
                    "<Glyph>" + Properties.Resources.Peek.ToBase64String() + "</Glyph>" +
                    "<Name>Peek</Name>" +
                    "<Text>Peek</Text>" +
                    "<ToolTip>Show Images for the Selected Teeth in Chart</ToolTip>" +
                    "<Enabled>true</Enabled>" +
                    "<ToolBarKey>Plug In</ToolBarKey>" +
                "</PlugInButton>");
            PelneroHelper.CheckBrokerRequestResult(brokerResult, "PlugInButton", "Add");

            brokerResult = _broker.MakeRequest(this, "PlugInButton", "Add",
                "<PlugInButton>" +
                    "<Glyph>" + Properties.Resources.ShowImages.ToBase64String() + "</Glyph>" +
                    "<Name>ShowImages</Name>" +
                    "<Text>Show Images</Text>" +
                    "<ToolTip>Show Thumbnails of All Images</ToolTip>" +
                    "<Enabled>true</Enabled>" +
                    "<ToolBarKey>Plug In</ToolBarKey>" +
                "</PlugInButton>");
            PelneroHelper.CheckBrokerRequestResult(brokerResult, "PlugInButton", "Add");

            // If licensing finished before the host set Broker, the connectors are already loaded
            // and their buttons are added now. UpdateLicense's flag check then skips them.
            if (ConnectorManager.AreConnectorsLoaded)
            {
                AddConnectorsToToolbar();
            }

            _subscribed = true;
        }

        void AddConnectorsToToolbar()
        {
            // Without a broker nothing is added and _areConnectorsAddedToToolbar stays false, so
            // SubscribeToRallatoBroker adds the buttons once a broker is set.
            if (_broker == null)
            {
                return;
            }

            foreach (IConnector connector in ConnectorManager.Connectors)
            {
                // The button Name is the connector guid. A click reports it as items[0], and the
                // default branch of RallatoPlugInButtonHandler passes it to RequestIntegration.
                IBrokerRequestResult brokerResult = _broker.MakeRequest(this, "PlugInButton", "Add",
                    "<PlugInButton>" +
                        "<Glyph>" + connector.ToolbarIcon.ToBase64String() + "</Glyph>" +
                        "<Name>" + connector.Guid + "</Name>" +
                        "<Text>" + connector.ShortName + "</Text>" +
                        "<ToolTip>Launch " + connector.ShortName + "</ToolTip>" +
                        "<Enabled>true</Enabled>" +
                        "<ToolBarKey>Plug In</ToolBarKey>" +
                    "</PlugInButton>");
                PelneroHelper.CheckBrokerRequestResult(brokerResult, "PlugInButton", "Add");
            }

            _areConnectorsAddedToToolbar = true;
        }

        void RemoveConnectorsFromToolbar()
        {
            if (_broker == null)
            {
                return;
            }

            foreach (IConnector connector in ConnectorManager.Connectors)
            {
                // The delete payload repeats the add payload from AddConnectorsToToolbar. Its Name
                // element carries the connector guid under which the button was added.
                IBrokerRequestResult brokerResult = _broker.MakeRequest(this, "PlugInButton", "Delete",
                    "<PlugInButton>" +
                        "<Glyph>" + connector.ToolbarIcon.ToBase64String() + "</Glyph>" +
                        "<Name>" + connector.Guid + "</Name>" +
                        "<Text>" + connector.ShortName + "</Text>" +
                        "<ToolTip>Launch " + connector.ShortName + "</ToolTip>" +
                        "<Enabled>true</Enabled>" +
                        "<ToolBarKey>Plug In</ToolBarKey>" +
                    "</PlugInButton>");
                PelneroHelper.CheckBrokerRequestResult(brokerResult, "PlugInButton", "Delete");
            }

            _areConnectorsAddedToToolbar = false;
        }

        void UnSubscribeFromRallatoBroker()
        {
            if (!_subscribed)
            {
                return;
            }

            _subscribed = false;
        }

        bool RallatoPatientHandler(string key, string operation, object[] items)
        {
            // Select passes the patient XML as items[0]. Unrecognized operations are ignored, and
            // the handler still returns true, as the other broker handlers here do.
            switch (operation)
            {
                case "Select":
                    PatientSelected((string)items[0]);
                    break;
                case "Cleared":
                    PatientCleared();
                    break;
                default:
                    //Ensure unhandled operations do not throw an exception
                    break;
            }
            return true;
        }

        bool RallatoProviderHandler(string key, string operation, object[] items)
        {
            if (operation == "Selection")
            {
                ProviderSelected((string)items[0]);
            }

            return true;
        }

        bool RallatoProcedureHandler(string key, string operation, object[] items)
        {
            if (operation == "Add")
            {
                ProcedureAdded(items);
            }
            return true;
        }

        bool RallatoPlugInButtonHandler(string key, string operation, object[] items)
        {
            // Fixed buttons are matched by Name first, and any other name is taken as a connector
            // guid. A connector button click with no patient selected does nothing.
            if (operation == "Click")
            {
                switch ((string)items[0])
                {
                    case "Acquire":
                        OnAcquireClick();
                        break;
                    case "MostRecent":
                        OnMostRecentClick();
                        break;
                    case "Peek":
                        OnPeekClick();
                        break;
                    case "ShowImages":
                        OnShowImagesClick();
                        break;
                    default:
                        if (Patient != null)
                        {
                            ConnectorManager.RequestIntegration((string)items[0], Patient);
                        }
                        break;
                }
            }
            return true;
        }

        bool RallatoChartingControlHandler(string key, string operation, object[] items)
        {
            // OdontogramClicked passes XML describing the clicked tooth and glyph, which
            // OnOdontogramClick decodes.
            if (operation == "OdontogramClicked")
            {
                OnOdontogramClick((string)items[0]);
            }
            return true;
        }

        bool RallatoDentitionHandler(string key, string operation, object[] items)
        {
            if (operation == "Change")
            {
                OnDentitionChange((string)items[0]);
            }
            return true;
        }

        /// <summary>
        /// This is async void, so exceptions after the await are not caught by the caller. The
        /// previous patient is cleared first, so dialogs, acquisition guids and the VALDETIA and AI
        /// baselines never carry over to the next patient.
        /// </summary>
        async void PatientSelected(string xml)
        {
            if (Patient != null)
            {
                PatientCleared();
            }

            try
            {
                // A decode failure returns with Patient still null, because the previous patient
                // was already cleared above.
                Patient = PelneroHelper.XmlToPatient(xml);
            }
            catch (Exception e)
            {
                Logger.LogError("Could not decode patient xml string: " + xml + " Message: " + e.Message);
                Automator.Utility.MessageBox.Show(Properties.Resources.StringPatientDecodeError, Properties.Resources.StringError, ParentForm);
                return;
            }

            // The extra patient info is fetched on a pool thread. Awaiting it from the UI thread
            // resumes on the UI thread, so the broker query and dialog work below stay there.
            await Task.Run(() =>
            {
                PelneroHelper.GetRallatoPatientAdditionalInfo(Patient);
            });

            IBrokerRequestResult brokerResult = _broker.MakeRequest(this, "Dentition", "Query");
            PelneroHelper.CheckBrokerRequestResult(brokerResult, "Dentition", "Query");

            try
            {
                // Dentition is rebuilt as 32 entries that start at default(DentitionState). Entry
                // i is chart position i + 1, the same mapping OnOdontogramClick uses with Tooth -
                // 1. A null state from the query leaves that entry at the default, and a failed
                // query leaves all 32 at the default.
                Patient.Dentition = new DentitionState[32];
                if (brokerResult.Success)
                {
                    DentitionState?[] dentitionStates = PelneroHelper.XmlToDentitionState((string)brokerResult.Results[0].Data);
                    for (int i = 0; i < 32; i++)
                    {
                        if (dentitionStates[i] != null)
                        {
                            Patient.Dentition[i] = dentitionStates[i].Value;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogError("Could not decode dentition xml string: " + xml + " Message: " + e.Message);
                Automator.Utility.MessageBox.Show(Properties.Resources.StringDentitionDecodeError, Properties.Resources.StringError, ParentForm);
            }

            // ConnectorManager, SydatraClient and the preview panel are told about the patient
            // only after the dentition is in place. The filter is reset before the panel receives
            // the new patient, so the previous patient's filter does not carry over.
            ConnectorManager.SelectPatient(Patient);
            SydatraClient.SelectPatient(Patient);

            previewPanel.ResetPreviewFilter();
            previewPanel.Patient = Patient;
            previewPanel.Refresh();
        }

        void PatientCleared()
        {
            // The VALDETIA case state and the AI baseline are reset too, so the next patient's metadata
            // is not compared against this patient's assets.
            Patient = null;
            _acquisitionRequests.Clear();

            _creatingValdetiaCase = false;
            _preValdetiaCaseModels = null;
            _valdetiaCaseModels = null;

            _preAutoShowAIAssets = null;

            // Pinned dialogs close as well. ConnectorManager and SydatraClient then drop the
            // patient, and the preview panel's pages are rebuilt with no patient.
            CloseDialogs(closePinned: true);

            ConnectorManager.ClearPatient();
            SydatraClient.ClearPatient();

            previewPanel.Patient = null;
            previewPanel.UpdatePreviewPages();
        }

        void ProviderSelected(string xml)
        {
            try
            {
                // If decoding fails, the previous _providerId stays in place.
                _providerId = PelneroHelper.XmlToProviderId(xml);
            }
            catch (Exception e)
            {
                Logger.LogError("Could not decode provider xml string: " + xml + " Message: " + e.Message);
                Automator.Utility.MessageBox.Show(Properties.Resources.StringProviderDecodeError, Properties.Resources.StringError, ParentForm);
            }
        }

        void ProcedureAdded(object[] items)
        {
            // Each item is one procedure's XML. While PostCodes runs, decoded procedures are kept
            // for its update pass; otherwise their ADA codes are collected if posted-procedure
            // detection is on. A bad item shows an error, and the loop moves on to the next item.
            List<string> codes = new List<string>();
            foreach (string xml in items)
            {
                try
                {
                    Procedure procedure = PelneroHelper.XmlToProcedure(xml);
                    if (_addingProcedure)
                    {
                        _addedProcedures.Add(procedure);
                    }
                    else if (AutomatorSettings.UsePostedProcedureDetection)
                    {
                        codes.Add(procedure.AdaCode);
                    }
                }
                catch (Exception e)
                {
                    Logger.LogError("Could not decode procedure xml string: " + xml + " Message: " + e.Message);
                    Automator.Utility.MessageBox.Show(Properties.Resources.StringProcedureDecodeError, Properties.Resources.StringError, ParentForm);
                }
            }

            // No codes are collected when detection is off, when PostCodes is running or when no
            // item decodes, and then nothing is offered.
            if (codes.Count == 0)
            {
                return;
            }

            // A preset qualifies when it contains every posted code, that is, when
            // codes.Except(p.Codes) is empty. Posted {A, B} matches a preset with codes {A, B, C}
            // but not one with only {A}. Except works on distinct values, so a code posted twice
            // counts once.
            AcquisitionPreset[] availablePresets = AcquisitionPreset.UserPresets.Where((p) => !codes.Except(p.Codes).Any()).ToArray();
            if (availablePresets.Length > 0)
            {
                CreateCodePostAcquisitionDialog(codes.ToArray(), availablePresets);
            }
        }

        void OnAcquireClick()
        {
            CreateAcquisitionDialog();
        }

        void OnMostRecentClick()
        {
            CreateMostRecentDialog();
        }

        void OnPeekClick()
        {
            // An empty selection, whether no teeth are selected or the query failed, is reported
            // by CreatePeekDialog.
            int[] toothNumbers = GetSelectedTeethFromChart();
            CreatePeekDialog(toothNumbers, PeekFilter.All);
        }

        void OnShowImagesClick()
        {
            try
            {
                // Clicks this plug-in's host toolbar tool through reflection. The chain is the
                // parent form's private _dockHand, its TBManager, the Tools collection,
                // GetItem(GUID) to fetch the tool, and finally the private bt_ToolClick handler
                // with newly built click arguments. An absent member at any step becomes an
                // exception, and each failure ends in the warning log below instead of a message
                // to the user.
                object pelneroCoachForm = ParentForm;
                if (pelneroCoachForm == null)
                {
                    throw new NullReferenceException("ParentForm was null.");
                }

                //Rallato.SettingsEngine.Helpers.FormPluginHelperInfragistics
                FieldInfo dockHandField = pelneroCoachForm.GetType().GetField("_dockHand", BindingFlags.NonPublic | BindingFlags.Instance);
                if (dockHandField == null)
                {
                    throw new NullReferenceException("_dockHand field was null.");
                }
                object dockHand = dockHandField.GetValue(pelneroCoachForm);

                // Type.GetType returns null rather than throwing when the assembly or type cannot
                // be found, which is why each result is null-checked.
                Type dockHandType = Type.GetType("Rallato.SettingsEngine.Helpers.FormPluginHelperInfragistics, SettingsEngine"); //Assembly-qualified name
                if (dockHandType == null)
                {
                    throw new NullReferenceException("_dockHand type was null.");
                }
                PropertyInfo tbManagerProperty = dockHandType.GetProperty("TBManager", BindingFlags.NonPublic | BindingFlags.Instance);
                if (tbManagerProperty == null)
                {
                    throw new NullReferenceException("TBManager property was null.");
                }
                Type manager = tbManagerProperty.PropertyType;
                object tbManager = tbManagerProperty.GetValue(dockHand);

                PropertyInfo toolsProperty = manager.GetProperty("Tools", BindingFlags.Public | BindingFlags.Instance);
                if (toolsProperty == null)
                {
                    throw new NullReferenceException("Tools property was null.");
                }
                Type tools = toolsProperty.PropertyType;
                object tbTools = toolsProperty.GetValue(tbManager);

                MethodInfo getItemMethod = tools.GetMethod("GetItem", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(string) }, new ParameterModifier[0]);
                if (getItemMethod == null)
                {
                    throw new NullReferenceException("GetItem method was null.");
                }
                object btnPlugIn = getItemMethod.Invoke(tbTools, new object[] { GUID });

                Type toolClickEventArgs = Type.GetType("Infragistics.Win.UltraWinToolbars.ToolClickEventArgs, Infragistics2.Win.UltraWinToolbars.v8.1"); //Assembly-qualified name
                Type toolBaseType = Type.GetType("Infragistics.Win.UltraWinToolbars.ToolBase, Infragistics2.Win.UltraWinToolbars.v8.1"); //Assembly-qualified name
                Type listToolItemType = Type.GetType("Infragistics.Win.UltraWinToolbars.ListToolItem, Infragistics2.Win.UltraWinToolbars.v8.1"); //Assembly-qualified name
                if (toolBaseType == null)
                {
                    throw new NullReferenceException("ToolBase type was null.");
                }
                if (listToolItemType == null)
                {
                    throw new NullReferenceException("ListToolItem type was null.");
                }
                if (toolClickEventArgs == null)
                {
                    throw new NullReferenceException("ToolClickEventArgs type was null.");
                }
                // TypeDescriptor.CreateInstance picks the constructor that takes a tool and a list
                // item, and passes null for the list item.
                object clickEventArgs = TypeDescriptor.CreateInstance(null, toolClickEventArgs, new Type[] { toolBaseType, listToolItemType }, new object[] { btnPlugIn, null });

                MethodInfo btToolClickMethod = dockHandType.GetMethod("bt_ToolClick", BindingFlags.NonPublic | BindingFlags.Instance);
                if (btToolClickMethod == null)
                {
                    throw new NullReferenceException("bt_ToolClick method was null.");
                }
                btToolClickMethod.Invoke(dockHand, new object[] { btnPlugIn, clickEventArgs });
            }
            catch (Exception e)
            {
                Logger.LogWarning("Could not show the smart image panel. Message: " + e.Message);
            }
        }

        void OnOdontogramClick(string xml)
        {
            try
            {
                OdontogramClick odontogramClick = PelneroHelper.XmlToOdontogramClick(xml);
                // Tooth is a 1-based chart position, so Tooth - 1 indexes Dentition, and any state
                // other than Primary is converted as a permanent tooth. Peek then opens for that
                // single tooth.
                int[] teethNumbers = { ToothUtility.UniversalToFdi(odontogramClick.Tooth, Patient.Dentition[odontogramClick.Tooth - 1] != DentitionState.Primary) };
                PeekFilter filter = PeekFilter.All;
                // These glyph keys match the ones UpdateOdontogram adds. Any other key keeps the
                // All filter.
                switch (odontogramClick.GlyphKey)
                {
                    case "XRay":
                        filter = PeekFilter.XraysVolumes;
                        break;
                    case "IntraOral":
                        filter = PeekFilter.PhotographsModels;
                        break;
                }

                CreatePeekDialog(teethNumbers, filter);
            }
            catch (Exception e)
            {
                Logger.LogError("Could not decode odontogram click xml string: " + xml + " Message: " + e.Message);
                Automator.Utility.MessageBox.Show(Properties.Resources.StringOdontogramClickDecodeError, Properties.Resources.StringError, ParentForm);
            }
        }

        void OnDentitionChange(string xml)
        {
            try
            {
                // Only the entries the message carries are updated, and null entries keep the
                // state from the last query or change. A change that lists only index 4 as Primary
                // alters Dentition[4] and leaves the other 31 entries as they were.
                DentitionState?[] dentitionStates = PelneroHelper.XmlToDentitionState(xml);
                for (int i = 0; i < 32; i++)
                {
                    if (dentitionStates[i] != null)
                    {
                        Patient.Dentition[i] = dentitionStates[i].Value;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogError("Could not decode dentition click xml string: " + xml + " Message: " + e.Message);
                Automator.Utility.MessageBox.Show(Properties.Resources.StringDentitionDecodeError, Properties.Resources.StringError, ParentForm);
            }
        }
        #endregion
        #region Integration with Connectors
        void previewPanel_RequestUncachedPreviews(object sender, EventArgs e)
        {
            RequestUncachedPreviews();
        }

        /// <summary>
        /// Collects what the preview panel reports as uncached, plus the previews the diagnostic
        /// and Most Recent dialogs ask for. Cached previews go straight to the dialog; the rest are
        /// requested in one call and come back through _connectorManager_PreviewReady. Distinct
        /// drops pairs that compare equal, such as an asset that both the panel and a dialog want.
        /// </summary>
        void RequestUncachedPreviews()
        {
            List<ConnectorAssetPair> uncachedRequest = new List<ConnectorAssetPair>();
            uncachedRequest.AddRange(previewPanel.UncachedPreviews);

            foreach (DiagnosticDialog dialog in _diagnosticDialogs)
            {
                foreach (ConnectorMetadata metadata in dialog.GetRequestedPreviewMetadata())
                {
                    ConnectorAssetPair requestPair = new ConnectorAssetPair(metadata.ConnectorGuid, metadata.Guid);
                    if (ConnectorManager.HasCachedPreview(requestPair))
                    {
                        dialog.SetRequestedPreview(ConnectorManager.GetCachedPreview(requestPair));
                    }
                    else
                    {
                        uncachedRequest.Add(requestPair);
                    }
                }
            }

            if (_mostRecentDialog != null)
            {
                foreach (ConnectorMetadata metadata in _mostRecentDialog.GetRequestedPreviewMetadata())
                {
                    ConnectorAssetPair requestPair = new ConnectorAssetPair(metadata.ConnectorGuid, metadata.Guid);
                    if (ConnectorManager.HasCachedPreview(requestPair))
                    {
                        _mostRecentDialog.SetRequestedPreview(ConnectorManager.GetCachedPreview(requestPair));
                    }
                    else
                    {
                        uncachedRequest.Add(requestPair);
                    }
                }
            }

            if (uncachedRequest.Count > 0)
            {
                ConnectorManager.RequestPreviews(uncachedRequest.Distinct().ToArray());
            }
        }

        /// <summary>
        /// Gathers the diagnostics wanted by the diagnostic dialogs, Most Recent, Peek and a
        /// pending VALDETIA case, and sets cached ones at once. If anything is uncached, one
        /// request goes out and completion continues in _connectorManager_DiagnosticsComplete.
        /// Otherwise the same completion work (dialog updates, automatic AI submission and the
        /// VALDETIA case) runs here, so both paths end the same way.
        /// </summary>
        void RequestUncachedDiagnostics()
        {
            List<ConnectorAssetPair> uncachedRequest = new List<ConnectorAssetPair>();

            foreach (DiagnosticDialog dialog in _diagnosticDialogs)
            {
                foreach (ConnectorMetadata metadata in dialog.GetRequestedDiagnosticMetadata())
                {
                    ConnectorAssetPair requestPair = new ConnectorAssetPair(metadata.ConnectorGuid, metadata.Guid);
                    if (ConnectorManager.HasCachedDiagnostic(requestPair))
                    {
                        dialog.SetRequestedDiagnostic(ConnectorManager.GetCachedDiagnostic(requestPair));
                    }
                    else
                    {
                        uncachedRequest.Add(requestPair);
                    }

                    // When AI is available, the usage metric is sent for each diagnostic a dialog
                    // asks for, whether it is cached or not.
                    if (SydatraClient.IsAIAvailable)
                    {
                        SydatraClient.SubmitUsageMetric(requestPair.GetHashKey(), "THUMBNAIL_CLICKED", "IMAGE_VIEWED_AI", "VIEW_IN_DIAGNOSTIC_VIEWER", "SMART_IMAGE");
                    }
                }
            }

            if (_mostRecentDialog != null)
            {
                foreach (ConnectorMetadata metadata in _mostRecentDialog.GetRequestedDiagnosticMetadata())
                {
                    ConnectorAssetPair requestPair = new ConnectorAssetPair(metadata.ConnectorGuid, metadata.Guid);
                    if (ConnectorManager.HasCachedDiagnostic(requestPair))
                    {
                        _mostRecentDialog.SetRequestedDiagnostic(ConnectorManager.GetCachedDiagnostic(requestPair));
                    }
                    else
                    {
                        uncachedRequest.Add(requestPair);
                    }
                }
            }

            // Peek needs only the diagnostic for the item it currently shows, and only while it
            // has none.
            if (_peekDialog?.Metadata != null && _peekDialog.Metadata.Length > 0 && _peekDialog.Diagnostic == null)
            {
                ConnectorMetadata metadata = _peekDialog.Metadata[_peekDialog.MetadataIndex];
                ConnectorAssetPair requestPair = new ConnectorAssetPair(metadata.ConnectorGuid, metadata.Guid);
                if (ConnectorManager.HasCachedDiagnostic(requestPair))
                {
                    _peekDialog.Diagnostic = ConnectorManager.GetCachedDiagnostic(requestPair);
                    _peekDialog.Invalidate(true);
                }
                else
                {
                    uncachedRequest.Add(requestPair);
                }

                if (SydatraClient.IsAIAvailable)
                {
                    SydatraClient.SubmitUsageMetric(requestPair.GetHashKey(), "TOOTH_SELECTED", "IMAGE_VIEWED_AI", "VIEW_IN_PEEK", "SMART_IMAGE_PEEK");
                }
            }

            // VALDETIA models are downloaded whether or not any dialog shows them.
            if (_creatingValdetiaCase && _valdetiaCaseModels != null)
            {
                //This will happen immediately after connector metadata load when creating a VALDETIA case while thumbnails are loading so
                //submit the metadata for all connectors and handle diagnostic ready processing in the diagnostics complete callback
                foreach (ConnectorMetadata metadata in _valdetiaCaseModels)
                {
                    ConnectorAssetPair requestPair = new ConnectorAssetPair(metadata.ConnectorGuid, metadata.Guid);
                    if (!ConnectorManager.HasCachedDiagnostic(requestPair))
                    {
                        uncachedRequest.Add(requestPair);
                    }
                }
            }

            if (uncachedRequest.Count > 0)
            {
                // The second argument is true only when AI is available and
                // AutomatorSettings.SydatraRetrieveAIDiagnostics is set.
                ConnectorManager.RequestDiagnostics(uncachedRequest.Distinct().ToArray(), SydatraClient.IsAIAvailable && AutomatorSettings.SydatraRetrieveAIDiagnostics);
            }
            else
            {
                foreach (DiagnosticDialog dialog in _diagnosticDialogs)
                {
                    dialog.Update();
                }
                _mostRecentDialog?.UpdateChildren();
                _peekDialog?.Update();

                CheckForAutoAISubmit();

                if (_creatingValdetiaCase && _valdetiaCaseModels != null)
                {
                    //This will happen immediately after connector metadata load when creating a VALDETIA case while thumbnails are cached
                    CreateValdetiaCase();
                }
            }
        }

        /// <summary>
        /// e reports whether the metadata load succeeded. On success the odontogram glyphs are
        /// redrawn and AI analyses are requested. A pending VALDETIA case also picks its models,
        /// and, if enabled, new AI candidates are shown automatically. On failure, only the
        /// auto-show baseline may be recorded.
        /// </summary>
        void _connectorManager_MetadataComplete(object sender, bool e)
        {
            if (e)
            {
                UpdateOdontogram();
                RequestUncachedAnalysis();

                // A null _valdetiaCaseModels with _creatingValdetiaCase set marks the first metadata load
                // after an acquisition that asked for a VALDETIA case. Models present before the
                // acquisition are in _preValdetiaCaseModels and are left out.
                if (_creatingValdetiaCase && _valdetiaCaseModels == null)
                {
                    //This will happen immediately after the connector metadata request and so all diagnostics will not be loaded yet
                    _valdetiaCaseModels = ConnectorManager.ConnectorMetadata.Where((m) =>
                    {
                        // Only STL and PLY diagnostics can go into a VALDETIA case.
                        if (m.IsDiagnosticAvailable && (m.DiagnosticFormat == DataFormat.Stl || m.DiagnosticFormat == DataFormat.Ply))
                        {
                            //Do not include models from any pre VALDETIA case as they will be closed
                            return !_preValdetiaCaseModels.Any((p) => p.ConnectorGuid == m.ConnectorGuid && p.Guid == m.Guid);
                        }
                        return false;
                    }).ToArray();

                    if (_valdetiaCaseModels.Length > 0)
                    {
                        // Requests the new models' diagnostics. CreateValdetiaCase then runs at
                        // the end of that call if all of them are already cached, or later from
                        // DiagnosticsComplete.
                        RequestUncachedDiagnostics();
                    }
                    else
                    {
                        // Resetting to null lets the next successful metadata load try again,
                        // since _creatingValdetiaCase stays set.
                        _valdetiaCaseModels = null;
                    }
                }

                // Auto-show needs AI to be available and AutoShowDiagnosticForAI to be set, and
                // the baseline is kept up to date only while both hold.
                if (SydatraClient.IsAIAvailable && AutomatorSettings.AutoShowDiagnosticForAI)
                {
                    // A null baseline means this is the first load seen, so nothing is shown. The
                    // snapshot taken after this block becomes the baseline for later loads.
                    if (_preAutoShowAIAssets != null)
                    {
                        //This will happen immediately after the connector metadata request and so all diagnostics will not be loaded yet
                        List<ConnectorMetadata> candidateAssets = ConnectorManager.ConnectorMetadata.Where((m) =>
                        {
                            // Candidates are assets absent from the baseline that have a
                            // diagnostic and that SydatraClient accepts, sorted with the oldest
                            // acquisition first.
                            return !_preAutoShowAIAssets.Any((p) => p.ConnectorGuid == m.ConnectorGuid && p.Guid == m.Guid) &&
                                                m.IsDiagnosticAvailable && SydatraClient.IsAICandidate(m);
                        }).OrderBy((m) => m.AcquisitionDate).ToList();

                        List<ConnectorMetadata> bestAssets = new List<ConnectorMetadata>();
                        if (candidateAssets.Count > 0)
                        {
                            // Open dialogs close as soon as there is any candidate, even if no
                            // candidate later matches a tooth set.
                            CloseDialogs(closePinned: true);

                            int[][] teeth =
                            {
                            new int[] { 16, 17, 18, 46, 47, 48 }, //Most posterior right maxillary and mandibular molar pairs
                            new int[] { 14, 15, 16, 44, 45, 46 }, //Second most posterior right maxillary and mandibular molar pairs
                            new int[] { 24, 25, 26, 34, 35, 36 }, //Most posterior left maxillary and mandibular molar pairs
                            new int[] { 26, 27, 28, 36, 37, 38 }, //Second most posterior left maxillary and mandibular molar pairs
                        };
                            // For each tooth set, the candidate sharing the most teeth wins. A tie
                            // keeps the earlier, older candidate because the test is strictly
                            // greater. The winner is removed so another set cannot pick it. With A
                            // covering {16, 17} and B covering {16, 17, 46}, the first set scores
                            // A at 2 and B at 3 and picks B. At most four dialogs result, one per
                            // set.
                            foreach (int[] set in teeth)
                            {
                                int commonTeethCount = 0;
                                ConnectorMetadata bestAsset = null;
                                foreach (ConnectorMetadata candidateAsset in candidateAssets)
                                {
                                    int commonTeeth = candidateAsset.ToothNumbers.Intersect(set).Count();
                                    if (commonTeeth > 0 && commonTeeth > commonTeethCount)
                                    {
                                        commonTeethCount = commonTeeth;
                                        bestAsset = candidateAsset;
                                    }
                                }

                                if (bestAsset != null)
                                {
                                    bestAssets.Add(bestAsset);
                                    candidateAssets.Remove(bestAsset);
                                }
                            }

                            CreateDiagnosticDialogs(bestAssets.ToArray());
                        }
                    }
                    // After each successful load with auto-show on, the baseline moves to the
                    // current metadata, so an asset is treated as new only once.
                    _preAutoShowAIAssets = ConnectorManager.ConnectorMetadata.ToArray();
                }
            }
            else
            {
                // A failed load still sets a baseline if none exists, so assets already present
                // are not treated as new on the next successful load.
                if (SydatraClient.IsAIAvailable && AutomatorSettings.AutoShowDiagnosticForAI && _preAutoShowAIAssets == null)
                {
                    _preAutoShowAIAssets = ConnectorManager.ConnectorMetadata.ToArray();
                }
            }
        }

        void _connectorManager_PreviewReady(object sender, ConnectorPreview e)
        {
            // Routes a finished preview to the diagnostic dialogs and to Most Recent if they asked
            // for that asset. Peek does not take previews.
            foreach (DiagnosticDialog dialog in _diagnosticDialogs)
            {
                if (dialog.GetRequestedPreviewMetadata().Any((m) => m.ConnectorGuid == e.ConnectorGuid && m.Guid == e.Guid))
                {
                    dialog.SetRequestedPreview(e);
                }
            }

            if (_mostRecentDialog != null && _mostRecentDialog.GetRequestedPreviewMetadata().Any((m) => m.ConnectorGuid == e.ConnectorGuid && m.Guid == e.Guid))
            {
                _mostRecentDialog.SetRequestedPreview(e);
            }
        }

        void _connectorManager_DiagnosticReady(object sender, ConnectorDiagnostic e)
        {
            foreach (DiagnosticDialog dialog in _diagnosticDialogs)
            {
                if (dialog.GetRequestedDiagnosticMetadata().Any((m) => m.ConnectorGuid == e.ConnectorGuid && m.Guid == e.Guid))
                {
                    dialog.SetRequestedDiagnostic(e);
                }
            }

            if (_mostRecentDialog != null && _mostRecentDialog.GetRequestedDiagnosticMetadata().Any((m) => m.ConnectorGuid == e.ConnectorGuid && m.Guid == e.Guid))
            {
                _mostRecentDialog.SetRequestedDiagnostic(e);
            }

            // Peek takes the diagnostic only when it matches the item now shown and none is set
            // yet, so an answer for an item the user has moved away from is ignored.
            if (_peekDialog?.Metadata != null && _peekDialog.Metadata.Length > 0 && _peekDialog.Diagnostic == null)
            {
                ConnectorMetadata metadata = _peekDialog.Metadata[_peekDialog.MetadataIndex];
                if (metadata.ConnectorGuid == e.ConnectorGuid && metadata.Guid == e.Guid)
                {
                    _peekDialog.Diagnostic = e;
                    _peekDialog.Invalidate(true);
                }
            }
        }

        void _connectorManager_DiagnosticsComplete(object sender, EventArgs e)
        {
            // Hidden dialogs are not redrawn, but their viewset selection dialogs are refreshed
            // either way.
            foreach (DiagnosticDialog dialog in _diagnosticDialogs)
            {
                if (dialog.Visible)
                {
                    dialog.Refresh();
                }
                dialog.RefreshSelectViewsetAssetDialog();
            }

            _mostRecentDialog?.RefreshChildren();

            _peekDialog?.Refresh();

            // Mirrors the no-request branch of RequestUncachedDiagnostics. Now that the downloads
            // are done, AI submission is checked and a pending VALDETIA case is created.
            CheckForAutoAISubmit();

            if (_creatingValdetiaCase && _valdetiaCaseModels != null)
            {
                //This will happen when thumbnails are loaded but the diagnostics are retrieved separately.
                CreateValdetiaCase();
            }
        }

        void _connectorManager_AcquisitionOccurred(object sender, ConnectorAcquisition e)
        {
            // Acquisitions requested from this panel have already posted their codes. Only
            // acquisitions started elsewhere, which carry no guid or a guid not in
            // _acquisitionRequests, open the code post dialog. Invoke moves that dialog to the UI
            // thread when the event comes from another thread.
            if (!AutomatorSettings.UseExternalAcquisitionDetection)
            {
                return;
            }

            if (string.IsNullOrEmpty(e.AcquisitionGuid) || !_acquisitionRequests.Contains(e.AcquisitionGuid))
            {
                if (InvokeRequired)
                {
                    Invoke(new Action<ConnectorAcquisition>(CreateAcquisitionOccurredCodePostDialog), e);
                }
                else
                {
                    CreateAcquisitionOccurredCodePostDialog(e);
                }
            }
        }

        /// <summary>
        /// Asks SydatraClient for analyses on assets for which GetAvailableModels returns at least
        /// one model. Open dialogs with a cached result get it at once. Other dialog assets and
        /// each uncached asset in the metadata are queued. Distinct removes duplicates only as far
        /// as AnalysisRequestPair's equality treats them as equal. Results arrive in
        /// _sydatraClient_RequestAnalysisComplete.
        /// </summary>
        void RequestUncachedAnalysis()
        {
            if (!SydatraClient.IsAIAvailable)
            {
                return;
            }

            List<SydatraClient.AnalysisRequestPair> uncachedRequest = new List<SydatraClient.AnalysisRequestPair>();

            foreach (DiagnosticDialog dialog in _diagnosticDialogs)
            {
                if (dialog.Metadata != null)
                {
                    SydatraClient.AvailableModels[] availableModels = SydatraClient.GetAvailableModels(dialog.Metadata);
                    if (availableModels.Length > 0)
                    {
                        ConnectorAssetPair requestPair = new ConnectorAssetPair(dialog.Metadata.ConnectorGuid, dialog.Metadata.Guid);
                        if (SydatraClient.HasCachedAnalysis(requestPair))
                        {
                            dialog.SetRequestedAIAnalysisResult(SydatraClient.GetCachedAnalysis(requestPair));
                        }
                        else
                        {
                            SydatraClient.AnalysisRequestPair analysisPair = new SydatraClient.AnalysisRequestPair()
                            {
                                AllowedModels = availableModels,
                                RequestPair = requestPair
                            };
                            uncachedRequest.Add(analysisPair);
                        }
                    }
                }
            }

            foreach (ConnectorMetadata metadata in ConnectorManager.ConnectorMetadata)
            {
                SydatraClient.AvailableModels[] availableModels = SydatraClient.GetAvailableModels(metadata);
                if (availableModels.Length > 0)
                {
                    ConnectorAssetPair requestPair = new ConnectorAssetPair(metadata.ConnectorGuid, metadata.Guid);
                    if (!SydatraClient.HasCachedAnalysis(requestPair))
                    {
                        SydatraClient.AnalysisRequestPair analysisPair = new SydatraClient.AnalysisRequestPair()
                        {
                            AllowedModels = availableModels,
                            RequestPair = requestPair
                        };
                        uncachedRequest.Add(analysisPair);
                    }
                }
            }

            if (uncachedRequest.Count > 0)
            {
                SydatraClient.RequestAnalysis(uncachedRequest.Distinct().ToArray());
            }
        }

        /// <summary>
        /// Submits images for AI analysis from diagnostic dialogs that have a loaded image, allowed
        /// models and no result yet. A cached analysis is applied directly; others are queued only
        /// if AutomaticAISubmission is on. The five lists are parallel, so index k of each
        /// describes the same submission, and they must be appended together.
        /// </summary>
        void CheckForAutoAISubmit()
        {
            if (!SydatraClient.IsAIAvailable)
            {
                return;
            }

            List<SydatraClient.AnalysisRequestPair> uncachedRequest = new List<SydatraClient.AnalysisRequestPair>();
            List<ConnectorAssetPair> uncachedRequestAssets = new List<ConnectorAssetPair>();
            List<string> uncachedRequestTypes = new List<string>();
            List<DateTime> uncachedRequestTimestamps = new List<DateTime>();
            List<Bitmap> uncachedRequestBitmaps = new List<Bitmap>();

            foreach (DiagnosticDialog dialog in _diagnosticDialogs)
            {
                if (dialog.Metadata != null && dialog.Diagnostic != null && dialog.Diagnostic.DiagnosticImage != null && dialog.AIAnalysisResult == null)
                {
                    SydatraClient.AvailableModels[] availableModels = SydatraClient.GetAvailableModels(dialog.Metadata);
                    if (availableModels.Length > 0)
                    {
                        ConnectorAssetPair requestPair = new ConnectorAssetPair(dialog.Metadata.ConnectorGuid, dialog.Metadata.Guid);
                        SydatraClient.AnalysisRequestPair analysisPair = new SydatraClient.AnalysisRequestPair()
                        {
                            AllowedModels = availableModels,
                            RequestPair = requestPair
                        };

                        if (SydatraClient.HasCachedAnalysis(requestPair))
                        {
                            dialog.SetRequestedAIAnalysisResult(SydatraClient.GetCachedAnalysis(requestPair));
                        }
                        else if (AutomatorSettings.AutomaticAISubmission && !uncachedRequest.Contains(analysisPair))
                        {
                            uncachedRequest.Add(analysisPair);

                            // An asset inside a viewset is reported under the viewset's pair, and
                            // a standalone asset under its own pair.
                            ConnectorAssetPair associatedValue = dialog.ViewsetMetadata != null ?
                                new ConnectorAssetPair(dialog.ViewsetMetadata.ConnectorGuid, dialog.ViewsetMetadata.Guid) : requestPair;
                            uncachedRequestAssets.Add(associatedValue);
                            uncachedRequestTypes.Add(SydatraClient.GetRadiographType(dialog.Metadata));
                            uncachedRequestTimestamps.Add(dialog.Metadata.AcquisitionDate);
                            // The AI-specific image is sent when the diagnostic has one; otherwise
                            // the regular diagnostic image is sent.
                            uncachedRequestBitmaps.Add(dialog.Diagnostic.AIDiagnosticImage ?? dialog.Diagnostic.DiagnosticImage);
                        }
                    }
                }
            }

            if (uncachedRequest.Count > 0)
            {
                SydatraClient.SubmitForAnalysis(uncachedRequest.ToArray(), uncachedRequestAssets.ToArray(), uncachedRequestTypes.ToArray(),
                    uncachedRequestTimestamps.ToArray(), uncachedRequestBitmaps.ToArray(), false);

                // Dialogs whose asset was submitted are marked by matching GetHashKey values. The
                // submit-complete and timeout handlers use the same key to find them again.
                foreach (DiagnosticDialog dialog in _diagnosticDialogs)
                {
                    if (dialog.Metadata != null)
                    {
                        ConnectorAssetPair requestPair = new ConnectorAssetPair(dialog.Metadata.ConnectorGuid, dialog.Metadata.Guid);
                        if (uncachedRequest.Any((r) => r.RequestPair.GetHashKey() == requestPair.GetHashKey()))
                        {
                            dialog.SetAISubmissionRequested();
                        }
                    }
                }
            }
        }

        void _sydatraClient_RequestAnalysisComplete(object sender, AIAnalysisOnImage[] e)
        {
            foreach (DiagnosticDialog dialog in _diagnosticDialogs)
            {
                if (dialog.Metadata != null)
                {
                    ConnectorAssetPair requestPair = new ConnectorAssetPair(dialog.Metadata.ConnectorGuid, dialog.Metadata.Guid);
                    // Results are matched to dialogs by comparing externalOriginalImageId with the
                    // pair's hash key. The first match is applied, and dialogs with no match keep
                    // their state.
                    AIAnalysisOnImage analysis = e.FirstOrDefault((a) => a.externalOriginalImageId == requestPair.GetHashKey());
                    if (analysis != null)
                    {
                        dialog.SetRequestedAIAnalysisResult(analysis);
                    }
                }
            }
            previewPanel.Refresh();
        }

        /// <summary>
        /// Request errors and submit errors show the same message, and the exception itself is not
        /// logged here.
        /// </summary>
        void _sydatraClient_RequestAnalysisErrored(object sender, AggregateException e)
        {
            Automator.Utility.MessageBox.Show(Properties.Resources.StringAIRequestError, Properties.Resources.StringError, ParentForm);
        }

        void _sydatraClient_SubmitAnalysisComplete(object sender, AIAnalysisOnImage e)
        {
            foreach (DiagnosticDialog dialog in _diagnosticDialogs)
            {
                if (dialog.Metadata != null)
                {
                    ConnectorAssetPair requestPair = new ConnectorAssetPair(dialog.Metadata.ConnectorGuid, dialog.Metadata.Guid);
                    if (e.externalOriginalImageId == requestPair.GetHashKey())
                    {
                        dialog.SetRequestedAIAnalysisResult(e);
                    }
                }
            }
            previewPanel.Refresh();
        }

        /// <summary>
        /// e is the hash key of the asset whose submission timed out, and dialogs showing that
        /// asset are marked.
        /// </summary>
        void _sydatraClient_SubmitAnalysisTimeout(object sender, string e)
        {
            foreach (DiagnosticDialog dialog in _diagnosticDialogs)
            {
                if (dialog.Metadata != null)
                {
                    ConnectorAssetPair requestPair = new ConnectorAssetPair(dialog.Metadata.ConnectorGuid, dialog.Metadata.Guid);
                    if (e == requestPair.GetHashKey())
                    {
                        dialog.SetAISubmissionTimedOut();
                    }
                }
            }
        }

        void _sydatraClient_SubmitAnalysisErrored(object sender, AggregateException e)
        {
            Automator.Utility.MessageBox.Show(Properties.Resources.StringAIRequestError, Properties.Resources.StringError, ParentForm);
        }

        void UpdateOdontogram()
        {
            // Adds chart glyphs for positions 1 to 32, looking each position up as both its
            // permanent and its primary FDI number from FdiPermanents and FdiPrimaries at index i
            // - 1. An XRay glyph is added when the patient has any volume at all, or an intraoral
            // X-ray covering either number. An IntraOral glyph is added when there is any 3D
            // model, or an intraoral color image covering the tooth. A single volume therefore
            // marks all 32 positions.
            ConnectorMetadata[] models = ConnectorManager.ConnectorMetadata;

            bool anyVolumes = models.Any((m) => m.Categories.Contains(AssetCategory.ThreeDeeVolume));
            bool anyShellModels = models.Any((m) => m.Categories.Contains(AssetCategory.ThreeDeeVolume));
            bool anyStlModels = models.Any((m) => m.Categories.Contains(AssetCategory.ThreeDeeModel));
            bool anyFrontModels = models.Any((m) => m.Categories.Contains(AssetCategory.ThreeDeeModel));

            for (int i = 1; i <= 32; i++)
            {
                int permanentFdi = ToothUtility.FdiPermanents[i - 1];
                int primaryFdi = ToothUtility.FdiPrimaries[i - 1];

                if (anyVolumes || anyShellModels || models.Any((m) => m.Categories.Contains(AssetCategory.IntraoralXray) &&
                (m.ToothNumbers.Contains(permanentFdi) || m.ToothNumbers.Contains(primaryFdi))))
                {
                    // The glyph key written here is the GlyphKey that OnOdontogramClick later
                    // receives to choose the Peek filter.
                    IBrokerRequestResult result = _broker.MakeRequest(this, "ChartingControl", "AddGlyphs",
                        string.Format("<ToothGlyphData><ToothPosition>{0}</ToothPosition><Keys><Key>XRay</Key></Keys></ToothGlyphData>", i));
                    PelneroHelper.CheckBrokerRequestResult(result, "ChartingControl", "AddGlyphs");
                }

                if (anyStlModels || anyFrontModels || models.Any((m) => m.Categories.Contains(AssetCategory.IntraoralColor) &&
                (m.ToothNumbers.Contains(permanentFdi) || m.ToothNumbers.Contains(primaryFdi))))
                {
                    IBrokerRequestResult result = _broker.MakeRequest(this, "ChartingControl", "AddGlyphs",
                        string.Format("<ToothGlyphData><ToothPosition>{0}</ToothPosition><Keys><Key>IntraOral</Key></Keys></ToothGlyphData>", i));
                    PelneroHelper.CheckBrokerRequestResult(result, "ChartingControl", "AddGlyphs");
                }
            }
        }
        #endregion
        #region Preview Panel Calbacks
        void previewPanel_PreviewClick(object sender, ConnectorAssetPair e)
        {
            // With DiagnosticOnDoubleClick set, the single-click and double-click actions swap. A
            // single click then loads the asset in its connector, and a double click opens the
            // viewer.
            if (!AutomatorSettings.DiagnosticOnDoubleClick)
            {
                DoPreviewSingleClick(e);
            }
            else
            {
                DoPreviewDoubleClick(e);
            }
        }

        void previewPanel_PreviewDoubleClick(object sender, ConnectorAssetPair e)
        {
            if (!AutomatorSettings.DiagnosticOnDoubleClick)
            {
                DoPreviewDoubleClick(e);
            }
            else
            {
                DoPreviewSingleClick(e);
            }
        }

        void DoPreviewSingleClick(ConnectorAssetPair e)
        {
            ConnectorMetadata metadata = ConnectorManager.ConnectorMetadata.FirstOrDefault((m) => m.ConnectorGuid == e.ConnectorGuid && m.Guid == e.AssetGuid);
            if (metadata == null)
            {
                return;
            }

            // Viewsets and assets with a bitmap diagnostic open in a diagnostic dialog here.
            // Anything else, such as STL or PLY models or assets without a diagnostic, is handed
            // to its connector after all dialogs close. A pair with no metadata does nothing.
            if (metadata.IsAssetViewset || (metadata.IsDiagnosticAvailable && metadata.DiagnosticFormat == DataFormat.Bitmap))
            {
                CreateDiagnosticDialog(metadata);
            }
            else
            {
                CloseDialogs(closePinned: true);
                ConnectorManager.RequestAssetLoad(e);
            }
        }

        void DoPreviewDoubleClick(ConnectorAssetPair e)
        {
            // Always hands the asset to its connector, then reports a usage metric when AI is
            // available.
            CloseDialogs(closePinned: true);
            ConnectorManager.RequestAssetLoad(e);

            if (SydatraClient.IsAIAvailable)
            {
                if (e.ConnectorGuid == "cf059a18-c72a-4d87-baa7-3625290dfd5d") // Pelnero Imaging Center
                {
                    SydatraClient.SubmitUsageMetric(e.GetHashKey(), "THUMBNAIL_CLICKED", "IMAGE_VIEWED_AI", "VIEW_IN_IMAGING", "PELNERO_IMAGING_CENTER");
                }
                else
                {
                    SydatraClient.SubmitUsageMetric(e.GetHashKey(), "THUMBNAIL_CLICKED", "IMAGE_VIEWED_NOAI", "VIEW_IN_IMAGING", "OTHER");
                }
            }
        }
        #endregion
        #region Dialogs
        #region General
        void CloseDialogs(bool closePinned)
        {
            // Iterates a copy because Close raises FormClosed synchronously and
            // DiagnosticDialog_FormClosed removes the dialog from _diagnosticDialogs, so
            // enumerating the live list would throw. Most Recent and Peek close whatever
            // closePinned says, and their FormClosed handlers set the fields to null.
            foreach (DiagnosticDialog dialog in _diagnosticDialogs.ToArray())
            {
                if (closePinned || !dialog.IsPinned)
                {
                    dialog.Close();
                    dialog.SelectViewsetAssetDialog?.Close();
                }
            }

            _mostRecentDialog?.Close();
            _peekDialog?.Close();
        }

        Rectangle GetChartBounds()
        {
            try
            {
                object mainForm = ParentForm;
                if (mainForm == null)
                {
                    throw new NullReferenceException("ParentForm was null.");
                }

                // Reads the chart control from the host form's private field by reflection. If the
                // field holds null, the form's own bounds are used instead, and either rectangle
                // is mapped to screen coordinates. Any failure falls back to the primary screen's
                // working area, so callers always get a rectangle.
                FieldInfo m_teeth2dControlField = mainForm.GetType().GetField("m_teeth2dControl", BindingFlags.NonPublic | BindingFlags.Instance);
                if (m_teeth2dControlField == null)
                {
                    throw new NullReferenceException("m_teeth2dControl field was null.");
                }
                object chartControl = m_teeth2dControlField.GetValue(mainForm);

                Control control = (Control)chartControl;
                Rectangle chartBounds = control?.Bounds ?? ((Form)mainForm).Bounds;

                return ((Form)mainForm).RectangleToScreen(chartBounds);
            }
            catch (Exception e)
            {
                Logger.LogWarning("Could not retrieve chart bounds. Message: " + e.Message);
                return Screen.PrimaryScreen.WorkingArea;
            }
        }

        int[] GetSelectedTeethFromChart()
        {
            IBrokerRequestResult brokerResult = _broker.MakeRequest(this, "ChartingControl", "GetSelectedTeeth");
            PelneroHelper.CheckBrokerRequestResult(brokerResult, "ChartingControl", "GetSelectedTeeth");
            if (brokerResult.Success)
            {
                try
                {
                    // The reply is XML whose root must be a Selection element, because
                    // AncestorsAndSelf on the root returns only the root itself. Its text is a
                    // comma-separated list of chart positions. "3,14" becomes positions 3 and 14,
                    // and each is converted to FDI as permanent unless its Dentition entry is
                    // Primary.
                    string selection = (string)XElement.Parse((string)brokerResult.Results[0].Data).AncestorsAndSelf("Selection").Select((el) => el).First();
                    List<int> fdiTeeth = new List<int>();
                    foreach (string tooth in selection.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        int teethNumber = int.Parse(tooth);
                        fdiTeeth.Add(ToothUtility.UniversalToFdi(teethNumber, Patient.Dentition[teethNumber - 1] != DentitionState.Primary));
                    }
                    return fdiTeeth.ToArray();
                }
                catch (Exception e)
                {
                    Logger.LogError("Could not retrieve selected teeth from Chart. Message: " + e.Message);
                    Automator.Utility.MessageBox.Show(Properties.Resources.StringGetTeethSelectionError, Properties.Resources.StringError, ParentForm);
                }
            }
            // A failed broker request or a parse error gives an empty array. CreatePeekDialog
            // reports that as no teeth, and acquisition requests carry it as it is.
            return new int[] { };
        }

        #region Dialog Activation
        /// <summary>
        /// Runs every 250 ms. While the host form is minimized, the dialogs and viewset selection
        /// dialogs are hidden. Once it is not minimized, they are shown again, except diagnostic
        /// dialogs without Metadata, such as one still waiting for a viewset asset to be chosen.
        /// </summary>
        private void timerMinimize_Tick(object sender, EventArgs e)
        {
            if (ParentForm == null)
            {
                return;
            }

            if (ParentForm.WindowState == FormWindowState.Minimized)
            {
                foreach (DiagnosticDialog dialog in _diagnosticDialogs)
                {
                    if (dialog.Visible)
                    {
                        dialog.Visible = false;
                    }
                    if (dialog.SelectViewsetAssetDialog != null)
                    {
                        dialog.SelectViewsetAssetDialog.Visible = false;
                    }
                }

                if (_mostRecentDialog != null && _mostRecentDialog.Visible)
                {
                    _mostRecentDialog.Visible = false;
                }

                if (_peekDialog != null && _peekDialog.Visible)
                {
                    _peekDialog.Visible = false;
                }
            }
            else
            {
                foreach (DiagnosticDialog dialog in _diagnosticDialogs)
                {
                    if (!dialog.Visible && dialog.Metadata != null)
                    {
                        dialog.Visible = true;
                    }
                    if (dialog.SelectViewsetAssetDialog != null)
                    {
                        dialog.SelectViewsetAssetDialog.Visible = true;
                    }
                }

                if (_mostRecentDialog != null && !_mostRecentDialog.Visible)
                {
                    _mostRecentDialog.Visible = true;
                }

                if (_peekDialog != null && !_peekDialog.Visible)
                {
                    _peekDialog.Visible = true;
                }
            }
        }

        /// <summary>
        /// Runs every 250 ms. When the application is not active, TopMost is dropped so other
        /// windows can cover the dialogs, and SendToBack followed by BringToFront reorders them.
        /// When the application is active again, TopMost is restored.
        /// </summary>
        private void timerActivated_Tick(object sender, EventArgs e)
        {
            if (ParentForm == null)
            {
                return;
            }

            if (!User32.IsApplicationActivated())
            {
                foreach (DiagnosticDialog dialog in _diagnosticDialogs)
                {
                    if (dialog.TopMost)
                    {
                        dialog.TopMost = false;
                        dialog.SendToBack();
                        dialog.BringToFront();
                    }
                }

                if (_mostRecentDialog != null && _mostRecentDialog.TopMost)
                {
                    _mostRecentDialog.TopMost = false;
                    _mostRecentDialog.SendToBack();
                    _mostRecentDialog.BringToFront();
                }

                if (_peekDialog != null && _peekDialog.TopMost)
                {
                    _peekDialog.TopMost = false;
                    _peekDialog.SendToBack();
                    _peekDialog.BringToFront();
                }
            }
            else
            {
                foreach (DiagnosticDialog dialog in _diagnosticDialogs)
                {
                    if (!dialog.TopMost)
                    {
                        dialog.TopMost = true;
                    }
                }

                if (_mostRecentDialog != null && !_mostRecentDialog.TopMost)
                {
                    _mostRecentDialog.TopMost = true;
                }
                if (_peekDialog != null && !_peekDialog.TopMost)
                {
                    _peekDialog.TopMost = true;
                }
            }
        }
        /// <summary>
        /// A visible host form that cannot take focus is disabled, as it is while a modal dialog is
        /// open on it. In that case all dialogs close, pinned ones included.
        /// </summary>
        private void timerFormCanFocus_Tick(object sender, EventArgs e)
        {
            if (ParentForm == null)
            {
                return;
            }

            if (ParentForm.Visible && !ParentForm.CanFocus)
            {
                CloseDialogs(closePinned: true);
            }
        }
        #endregion
        #endregion
        #region Diagnostic
        /// <summary>
        /// Open diagnostic dialogs in layout order. Index k gets slot k from GetDiagnosticBounds
        /// and saves to the matching slot setting. The creation methods keep the list at four
        /// dialogs or fewer.
        /// </summary>
        readonly List<DiagnosticDialog> _diagnosticDialogs = new List<DiagnosticDialog>();

        void CreateDiagnosticDialog(ConnectorMetadata metadata)
        {
            // An open dialog showing the same asset, or the same viewset when a viewset is
            // clicked, is activated instead of opening a duplicate, but only if it is unpinned. A
            // pinned match falls through, and a second dialog opens.
            DiagnosticDialog dialog = metadata.IsAssetViewset ?
                _diagnosticDialogs.FirstOrDefault((d) => d.ViewsetMetadata != null && d.ViewsetMetadata.ConnectorGuid == metadata.ConnectorGuid && d.ViewsetMetadata.Guid == metadata.Guid) :
                _diagnosticDialogs.FirstOrDefault((d) => d.Metadata != null && d.Metadata.ConnectorGuid == metadata.ConnectorGuid && d.Metadata.Guid == metadata.Guid);
            if (dialog != null && !dialog.IsPinned)
            {
                dialog.Activate();
                return;
            }
            // Unpinned dialogs close first, so the limit below counts only pinned ones. With three
            // pinned dialogs open the count is 3 and a fourth opens; with four open, the new one
            // is refused.
            CloseDialogs(closePinned: false);

            if (_diagnosticDialogs.Count > 3)
            {
                Automator.Utility.MessageBox.Show(Properties.Resources.StringDiagnosticViewerLimitError, Properties.Resources.StringError, ParentForm);
                return;
            }

            dialog = new DiagnosticDialog()
            {
                ChartForm = ParentForm,
                ConnectorManager = ConnectorManager,
                SydatraClient = SydatraClient
            };

            // An asset that belongs to a viewset is shown inside it. The viewset's preview and
            // member metadata are attached so the dialog can move between members. Each member
            // guid must have a metadata entry, or First throws.
            ConnectorMetadata viewsetMetadata = metadata.IsAssetViewset ? metadata :
                ConnectorManager.ConnectorMetadata.FirstOrDefault((m) => m.ConnectorGuid == metadata.ConnectorGuid && m.IsAssetViewset && m.AssetGuids.Contains(metadata.Guid));
            if (viewsetMetadata != null)
            {
                dialog.ViewsetMetadata = viewsetMetadata;

                ConnectorAssetPair requestPair = new ConnectorAssetPair(viewsetMetadata.ConnectorGuid, viewsetMetadata.Guid);
                if (ConnectorManager.HasCachedPreview(requestPair))
                {
                    dialog.ViewsetPreview = ConnectorManager.GetCachedPreview(requestPair);
                }

                List<ConnectorMetadata> associated = new List<ConnectorMetadata>();
                foreach (string associatedGuid in viewsetMetadata.AssetGuids)
                {
                    associated.Add(ConnectorManager.ConnectorMetadata.First((m) => m.ConnectorGuid == viewsetMetadata.ConnectorGuid && m.Guid == associatedGuid));
                }
                dialog.AssociatedMetadata = associated.ToArray();
                dialog.EnableViewsetButtons();
            }

            _diagnosticDialogs.Add(dialog);

            dialog.PreviewRequested += DiagnosticDialog_PreviewRequested;
            dialog.DiagnosticRequested += DiagnosticDialog_DiagnosticRequested;
            dialog.AssetLoadRequested += DiagnosticDialog_AssetLoadRequested;
            dialog.ResizeRequested += DiagnosticDialog_ResizeRequested;
            dialog.FormClosed += DiagnosticDialog_FormClosed;

            // Bounds are recomputed for all open dialogs, now including the new one, so the
            // existing dialogs are retiled around it.
            SetInitialDiagnosticBounds();

            // A viewset click lets the dialog pick a member asset first. A plain asset is shown at
            // once and its diagnostic is requested.
            if (metadata.IsAssetViewset)
            {
                dialog.SelectViewsetAsset();
            }
            else
            {
                dialog.Metadata = metadata;
                dialog.ResetCaption();
                dialog.ResetAIButton();
                dialog.UpdatePreviousNextButtons();
                dialog.Show();

                RequestUncachedDiagnostics();
            }
        }

        /// <summary>
        /// Opens pinned dialogs for up to the first four entries and skips viewset entries, so
        /// fewer than four may open. Pinning keeps them open when a single asset is opened later,
        /// because CreateDiagnosticDialog closes only unpinned dialogs. All the dialogs are laid
        /// out before any of them is shown.
        /// </summary>
        void CreateDiagnosticDialogs(ConnectorMetadata[] metadata)
        {
            if (metadata.Length == 0)
            {
                return;
            }

            CloseDialogs(closePinned: true);

            for (int i = 0; i < Math.Min(metadata.Length, 4); i++)
            {
                if (!metadata[i].IsAssetViewset)
                {
                    DiagnosticDialog dialog = new DiagnosticDialog()
                    {
                        ChartForm = ParentForm,
                        ConnectorManager = ConnectorManager,
                        SydatraClient = SydatraClient
                    };

                    ConnectorMetadata viewsetMetadata = ConnectorManager.ConnectorMetadata.FirstOrDefault((m) =>
                        m.ConnectorGuid == metadata[i].ConnectorGuid && m.IsAssetViewset && m.AssetGuids.Contains(metadata[i].Guid));
                    if (viewsetMetadata != null)
                    {
                        dialog.ViewsetMetadata = viewsetMetadata;

                        ConnectorAssetPair requestPair = new ConnectorAssetPair(viewsetMetadata.ConnectorGuid, viewsetMetadata.Guid);
                        if (ConnectorManager.HasCachedPreview(requestPair))
                        {
                            dialog.ViewsetPreview = ConnectorManager.GetCachedPreview(requestPair);
                        }

                        List<ConnectorMetadata> associated = new List<ConnectorMetadata>();
                        foreach (string associatedGuid in viewsetMetadata.AssetGuids)
                        {
                            associated.Add(ConnectorManager.ConnectorMetadata.First((m) => m.ConnectorGuid == viewsetMetadata.ConnectorGuid && m.Guid == associatedGuid));
                        }
                        dialog.AssociatedMetadata = associated.ToArray();
                        dialog.EnableViewsetButtons();
                    }

                    dialog.Metadata = metadata[i];
                    dialog.ResetCaption();
                    dialog.ResetAIButton();
                    dialog.UpdatePreviousNextButtons();
                    dialog.SetPinned();
                    _diagnosticDialogs.Add(dialog);

                    dialog.PreviewRequested += DiagnosticDialog_PreviewRequested;
                    dialog.DiagnosticRequested += DiagnosticDialog_DiagnosticRequested;
                    dialog.AssetLoadRequested += DiagnosticDialog_AssetLoadRequested;
                    dialog.ResizeRequested += DiagnosticDialog_ResizeRequested;
                    dialog.FormClosed += DiagnosticDialog_FormClosed;
                }
            }

            SetInitialDiagnosticBounds();

            foreach (DiagnosticDialog dialog in _diagnosticDialogs)
            {
                dialog.Show();
            }

            RequestUncachedDiagnostics();
        }

        Rectangle ShrinkForAspect(Rectangle rect, DiagnosticAlignment alignment)
        {
            // Shrinks rect to the largest 4:3 area inside it and then aligns it. For 800 x 400:
            // 400 * 4/3 = 533.3 is under 800, so width becomes 533, xShrink is 266, and Center
            // moves X by 133. For 400 x 600: 600 * 4/3 = 800 is not under 400, so height becomes
            // 300, yShrink is 300, and Center moves Y by 150. The casts truncate, so a result can
            // be one pixel short.
            const float aspect = 4.0f / 3.0f;

            int xShrink = 0;
            int yShrink = 0;

            if (rect.Height * aspect < rect.Width)
            {
                xShrink = (int)(rect.Width - rect.Height * aspect);
                rect.Width = (int)(rect.Height * aspect);
            }
            else
            {
                yShrink = (int)(rect.Height - rect.Width / aspect);
                rect.Height = (int)(rect.Width / aspect);
            }

            // The alignment names the edge the shrunk rectangle keeps. CenterRight adds all of
            // xShrink to X so the right edges match, and TopLeft leaves X and Y alone.
            // GetDiagnosticBounds uses this to pull tiles toward the centre of the chart.
            switch (alignment)
            {
                case DiagnosticAlignment.Center:
                    rect.X += xShrink / 2;
                    rect.Y += yShrink / 2;
                    break;
                case DiagnosticAlignment.CenterRight:
                    rect.X += xShrink;
                    rect.Y += yShrink / 2;
                    break;
                case DiagnosticAlignment.CenterLeft:
                    rect.Y += yShrink / 2;
                    break;
                case DiagnosticAlignment.BottomRight:
                    rect.X += xShrink;
                    rect.Y += yShrink;
                    break;
                case DiagnosticAlignment.BottomLeft:
                    rect.Y += yShrink;
                    break;
                case DiagnosticAlignment.TopRight:
                    rect.X += xShrink;
                    break;
                case DiagnosticAlignment.TopLeft:
                    break;
            }

            return rect;
        }

        // Always use GetDiagnosticBounds to ensure that an already open dialog is checked against the settings.
        Rectangle[] GetDiagnosticBounds()
        {
            // Needs at least one open dialog, because the first dialog's MinimumSize sets the tile
            // size. The chart area grows to two tiles wide for two or more dialogs and to two
            // tiles high for three or more, spreading evenly but not past the working area's left
            // or top. With 400 x 300 tiles, three dialogs and a 600 x 200 chart at (100, 500), X
            // becomes max(left, 0) with width 800, and Y becomes max(top, 300) with height 600.
            Rectangle chartRect = GetChartBounds();
            Rectangle workingRect = Screen.FromRectangle(chartRect).WorkingArea;

            Size defaultSize = _diagnosticDialogs[0].MinimumSize;

            int width = _diagnosticDialogs.Count <= 1 ? defaultSize.Width : defaultSize.Width * 2;
            if (chartRect.Width < width)
            {
                chartRect.X = Math.Max(workingRect.X, chartRect.X - (width - chartRect.Width) / 2);
                chartRect.Width = width;
            }

            int height = _diagnosticDialogs.Count <= 2 ? defaultSize.Height : defaultSize.Height * 2;
            if (chartRect.Height < height)
            {
                chartRect.Y = Math.Max(workingRect.Y, chartRect.Y - (height - chartRect.Height) / 2);
                chartRect.Height = height;
            }

            Rectangle[] bounds = new Rectangle[_diagnosticDialogs.Count];
            // One dialog is centred. Two split the area into halves aligned toward the middle.
            // Three and four use quadrants aligned toward the centre, with three leaving the
            // bottom-right quadrant empty. A valid saved rectangle for the same count and slot
            // replaces the computed one.
            switch (bounds.Length)
            {
                case 1:
                    bounds[0] = ShrinkForAspect(chartRect, DiagnosticAlignment.Center);
                    bounds[0] = AutomatorSettings.AreBoundsValid(AutomatorSettings.DiagnosticBoundsOneOne) ? AutomatorSettings.DiagnosticBoundsOneOne : bounds[0];
                    break;
                case 2:
                    bounds[0] = ShrinkForAspect(new Rectangle(chartRect.X, chartRect.Y, chartRect.Width / 2, chartRect.Height), DiagnosticAlignment.CenterRight);
                    bounds[1] = ShrinkForAspect(new Rectangle(chartRect.X + chartRect.Width / 2, chartRect.Y, chartRect.Width / 2, chartRect.Height), DiagnosticAlignment.CenterLeft);
                    bounds[0] = AutomatorSettings.AreBoundsValid(AutomatorSettings.DiagnosticBoundsTwoOne) ? AutomatorSettings.DiagnosticBoundsTwoOne : bounds[0];
                    bounds[1] = AutomatorSettings.AreBoundsValid(AutomatorSettings.DiagnosticBoundsTwoTwo) ? AutomatorSettings.DiagnosticBoundsTwoTwo : bounds[1];
                    break;
                case 3:
                    bounds[0] = ShrinkForAspect(new Rectangle(chartRect.X, chartRect.Y, chartRect.Width / 2, chartRect.Height / 2), DiagnosticAlignment.BottomRight);
                    bounds[1] = ShrinkForAspect(new Rectangle(chartRect.X + chartRect.Width / 2, chartRect.Y, chartRect.Width / 2, chartRect.Height / 2), DiagnosticAlignment.BottomLeft);
                    bounds[2] = ShrinkForAspect(new Rectangle(chartRect.X, chartRect.Y + chartRect.Height / 2, chartRect.Width / 2, chartRect.Height / 2), DiagnosticAlignment.TopRight);
                    bounds[0] = AutomatorSettings.AreBoundsValid(AutomatorSettings.DiagnosticBoundsThreeOne) ? AutomatorSettings.DiagnosticBoundsThreeOne : bounds[0];
                    bounds[1] = AutomatorSettings.AreBoundsValid(AutomatorSettings.DiagnosticBoundsThreeTwo) ? AutomatorSettings.DiagnosticBoundsThreeTwo : bounds[1];
                    bounds[2] = AutomatorSettings.AreBoundsValid(AutomatorSettings.DiagnosticBoundsThreeThree) ? AutomatorSettings.DiagnosticBoundsThreeThree : bounds[2];
                    break;
                case 4:
                    bounds[0] = ShrinkForAspect(new Rectangle(chartRect.X, chartRect.Y, chartRect.Width / 2, chartRect.Height / 2), DiagnosticAlignment.BottomRight);
                    bounds[1] = ShrinkForAspect(new Rectangle(chartRect.X + chartRect.Width / 2, chartRect.Y, chartRect.Width / 2, chartRect.Height / 2), DiagnosticAlignment.BottomLeft);
                    bounds[2] = ShrinkForAspect(new Rectangle(chartRect.X, chartRect.Y + chartRect.Height / 2, chartRect.Width / 2, chartRect.Height / 2), DiagnosticAlignment.TopRight);
                    bounds[3] = ShrinkForAspect(new Rectangle(chartRect.X + chartRect.Width / 2, chartRect.Y + chartRect.Height / 2, chartRect.Width / 2, chartRect.Height / 2), DiagnosticAlignment.TopLeft);
                    bounds[0] = AutomatorSettings.AreBoundsValid(AutomatorSettings.DiagnosticBoundsFourOne) ? AutomatorSettings.DiagnosticBoundsFourOne : bounds[0];
                    bounds[1] = AutomatorSettings.AreBoundsValid(AutomatorSettings.DiagnosticBoundsFourTwo) ? AutomatorSettings.DiagnosticBoundsFourTwo : bounds[1];
                    bounds[2] = AutomatorSettings.AreBoundsValid(AutomatorSettings.DiagnosticBoundsFourThree) ? AutomatorSettings.DiagnosticBoundsFourThree : bounds[2];
                    bounds[3] = AutomatorSettings.AreBoundsValid(AutomatorSettings.DiagnosticBoundsFourFour) ? AutomatorSettings.DiagnosticBoundsFourFour : bounds[3];
                    break;
            }

            return bounds;
        }

        void SetInitialDiagnosticBounds()
        {
            // Places each dialog in its slot, and dialogs with a loaded diagnostic have their zoom
            // reset to fit the new size.
            Rectangle[] bounds = GetDiagnosticBounds();
            for (int i = 0; i < _diagnosticDialogs.Count; i++)
            {
                _diagnosticDialogs[i].DesktopBounds = bounds[i];
                if (_diagnosticDialogs[i].Diagnostic != null)
                {
                    _diagnosticDialogs[i].SetInitialZoom();
                }
            }
        }

        bool AreDiagnosticBoundsOutOfDefault()
        {
            Rectangle[] bounds = GetDiagnosticBounds();
            for (int i = 0; i < _diagnosticDialogs.Count; i++)
            {
                // If the window has bounds that are not the same as they would be by default then they have likely been adjusted.
                Rectangle expectedRect = bounds[i];

                // If it's maximized, it will also contain bounds that are not the same as they would be by default.
                Rectangle maximizedRect = Screen.FromRectangle(_diagnosticDialogs[i].DesktopBounds).WorkingArea;
                maximizedRect = ShrinkForAspect(maximizedRect, DiagnosticAlignment.Center);

                // Returns true at the first dialog that sits neither at its slot bounds, saved or
                // computed, nor at the 4:3 centred area of its screen.
                if (_diagnosticDialogs[i].DesktopBounds != expectedRect && _diagnosticDialogs[i].DesktopBounds != maximizedRect)
                {
                    return true;
                }
            }
            return false;
        }

        void DiagnosticDialog_PreviewRequested(object sender, EventArgs e)
        {
            RequestUncachedPreviews();
        }

        void DiagnosticDialog_DiagnosticRequested(object sender, EventArgs e)
        {
            RequestUncachedDiagnostics();
        }

        void DiagnosticDialog_AssetLoadRequested(object sender, EventArgs e)
        {
            if (sender is DiagnosticDialog dialog)
            {
                ConnectorMetadata metadata = dialog.Metadata;
                CloseDialogs(closePinned: true);
                ConnectorManager.RequestAssetLoad(new ConnectorAssetPair(metadata.ConnectorGuid, metadata.Guid));
            }
        }

        void DiagnosticDialog_ResizeRequested(object sender, EventArgs e)
        {
            if (!(sender is DiagnosticDialog dialog))
            {
                return;
            }

            // Toggles between the slot rectangle and a 4:3 area centred on the dialog's screen. A
            // dialog that was moved or resized but is still inside its slot snaps back to the
            // slot; one outside it is maximized.
            Rectangle defaultRect = GetDiagnosticBounds()[_diagnosticDialogs.IndexOf(dialog)];
            Rectangle maximizedRect = Screen.FromRectangle(dialog.DesktopBounds).WorkingArea;
            maximizedRect = ShrinkForAspect(maximizedRect, DiagnosticAlignment.Center);

            if (dialog.DesktopBounds == defaultRect)
            {
                dialog.DesktopBounds = maximizedRect;
            }
            else if (dialog.DesktopBounds == maximizedRect)
            {
                dialog.DesktopBounds = defaultRect;
            }
            else if (defaultRect.Contains(dialog.DesktopBounds))
            {
                dialog.DesktopBounds = defaultRect;
            }
            else
            {
                dialog.DesktopBounds = maximizedRect;
            }

            if (dialog.Diagnostic != null)
            {
                dialog.SetInitialZoom();
            }
        }

        void DiagnosticDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (!(sender is DiagnosticDialog dialog))
            {
                return;
            }

            // The layout is saved before the dialog leaves the list, so the slot settings match
            // the count the user saw. Closing one of two moved dialogs writes
            // DiagnosticBoundsTwoOne and DiagnosticBoundsTwoTwo. The remaining dialogs are then
            // retiled for the smaller count.
            if (AreDiagnosticBoundsOutOfDefault())
            {
                switch (_diagnosticDialogs.Count)
                {
                    case 1:
                        AutomatorSettings.DiagnosticBoundsOneOne = _diagnosticDialogs[0].DesktopBounds;
                        break;
                    case 2:
                        AutomatorSettings.DiagnosticBoundsTwoOne = _diagnosticDialogs[0].DesktopBounds;
                        AutomatorSettings.DiagnosticBoundsTwoTwo = _diagnosticDialogs[1].DesktopBounds;
                        break;
                    case 3:
                        AutomatorSettings.DiagnosticBoundsThreeOne = _diagnosticDialogs[0].DesktopBounds;
                        AutomatorSettings.DiagnosticBoundsThreeTwo = _diagnosticDialogs[1].DesktopBounds;
                        AutomatorSettings.DiagnosticBoundsThreeThree = _diagnosticDialogs[2].DesktopBounds;
                        break;
                    case 4:
                        AutomatorSettings.DiagnosticBoundsFourOne = _diagnosticDialogs[0].DesktopBounds;
                        AutomatorSettings.DiagnosticBoundsFourTwo = _diagnosticDialogs[1].DesktopBounds;
                        AutomatorSettings.DiagnosticBoundsFourThree = _diagnosticDialogs[2].DesktopBounds;
                        AutomatorSettings.DiagnosticBoundsFourFour = _diagnosticDialogs[3].DesktopBounds;
                        break;
                }
            }

            dialog.Dispose();
            _diagnosticDialogs.Remove(dialog);

            if (_diagnosticDialogs.Count > 0)
            {
                SetInitialDiagnosticBounds();
            }
        }

        #endregion
        #region Most Recent
        /// <summary>
        /// Null while the Most Recent dialog is closed. _mostRecentDialog_FormClosed sets it back
        /// to null, so the next click builds a new dialog.
        /// </summary>
        MostRecentDialog _mostRecentDialog = null;

        void CreateMostRecentDialog()
        {
            if (Patient == null)
            {
                Automator.Utility.MessageBox.Show(Properties.Resources.StringNoPatientMostRecentError, Properties.Resources.StringError, ParentForm);
                return;
            }

            if (_mostRecentDialog != null)
            {
                _mostRecentDialog.Activate();
                return;
            }
            CloseDialogs(closePinned: true);

            ConnectorMetadata[] metadata = ConnectorManager.ConnectorMetadata;

            // Members of a viewset are left out of the list so that each appears through its
            // viewset entry, while the viewset entries themselves stay. The list is sorted with
            // the newest acquisition first.
            List<ConnectorAssetPair> viewsetPairs = new List<ConnectorAssetPair>();
            foreach (ConnectorMetadata m in metadata)
            {
                if (m.IsAssetViewset)
                {
                    viewsetPairs.AddRange(m.AssetGuids.Select((guid) => new ConnectorAssetPair(m.ConnectorGuid, guid)));
                }
            }

            _mostRecentDialog = new MostRecentDialog()
            {
                ConnectorManager = ConnectorManager,
                Metadata = metadata.Where((m) => !viewsetPairs.Contains(new ConnectorAssetPair(m.ConnectorGuid, m.Guid))).OrderByDescending((m) => m.AcquisitionDate).ToArray(),
                DesktopBounds = GetMostRecentBounds()
            };
            _mostRecentDialog.InitializeControls();

            // These requests run before the dialog's events are hooked, so anything already cached
            // reaches the dialog before it is shown.
            RequestUncachedPreviews();
            RequestUncachedDiagnostics();

            _mostRecentDialog.PreviewRequested += _mostRecentDialog_PreviewRequested;
            _mostRecentDialog.DiagnosticRequested += _mostRecentDialog_DiagnosticRequested;
            _mostRecentDialog.DiagnosticDialogRequested += _mostRecentDialog_DiagnosticDialogRequested;
            _mostRecentDialog.AssetLoadRequested += _mostRecentDialog_AssetLoadRequested;
            _mostRecentDialog.ResizeRequested += _mostRecentDialog_ResizeRequested;
            _mostRecentDialog.FormClosed += _mostRecentDialog_FormClosed;

            _mostRecentDialog.Show();
        }

        Rectangle GetMostRecentBounds()
        {
            // Saved bounds are used when AreBoundsValid accepts them; otherwise the chart area is
            // the default. GetPeekBounds follows the same rule.
            if (!AutomatorSettings.AreBoundsValid(AutomatorSettings.MostRecentBounds))
            {
                return GetChartBounds();
            }
            return AutomatorSettings.MostRecentBounds;
        }

        void _mostRecentDialog_PreviewRequested(object sender, EventArgs e)
        {
            RequestUncachedPreviews();
        }

        void _mostRecentDialog_DiagnosticRequested(object sender, EventArgs e)
        {
            RequestUncachedDiagnostics();
        }

        void _mostRecentDialog_DiagnosticDialogRequested(object sender, ConnectorAssetPair e)
        {
            ConnectorMetadata metadata = ConnectorManager.ConnectorMetadata.FirstOrDefault((m) => m.ConnectorGuid == e.ConnectorGuid && m.Guid == e.AssetGuid);
            if (metadata == null)
            {
                return;
            }

            CreateDiagnosticDialog(metadata);
        }

        void _mostRecentDialog_AssetLoadRequested(object sender, ConnectorMetadata e)
        {
            CloseDialogs(closePinned: true);
            ConnectorManager.RequestAssetLoad(new ConnectorAssetPair(e.ConnectorGuid, e.Guid));
        }

        void _mostRecentDialog_ResizeRequested(object sender, EventArgs e)
        {
            // Works like the diagnostic dialog toggle, except that the maximized size is the full
            // working area without the 4:3 shrink.
            Rectangle defaultRect = GetMostRecentBounds();
            Rectangle maximizedRect = Screen.FromRectangle(_mostRecentDialog.DesktopBounds).WorkingArea;

            if (_mostRecentDialog.DesktopBounds == defaultRect)
            {
                _mostRecentDialog.DesktopBounds = maximizedRect;
            }
            else if (_mostRecentDialog.DesktopBounds == maximizedRect)
            {
                _mostRecentDialog.DesktopBounds = defaultRect;
            }
            else if (defaultRect.Contains(_mostRecentDialog.DesktopBounds))
            {
                _mostRecentDialog.DesktopBounds = defaultRect;
            }
            else
            {
                _mostRecentDialog.DesktopBounds = maximizedRect;
            }
        }

        void _mostRecentDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_mostRecentDialog == null)
            {
                return;
            }

            // If it's the chart size then we assume the user is trying to restore default.
            // If it's a maximized screen size then we assume the user is maximizing the dialog.
            if (_mostRecentDialog.DesktopBounds != GetChartBounds() &&
                _mostRecentDialog.DesktopBounds != Screen.FromRectangle(_mostRecentDialog.DesktopBounds).WorkingArea)
            {
                AutomatorSettings.MostRecentBounds = _mostRecentDialog.DesktopBounds;
            }

            _mostRecentDialog.Dispose();
            _mostRecentDialog = null;
        }
        #endregion
        #region Acquisition
        /// <summary>
        /// Requires a patient and loaded connectors. The modal dialog picks the preset, connector
        /// and provider. On OK, a request is built with a fresh guid and the teeth selected in the
        /// chart at that moment.
        /// </summary>
        void CreateAcquisitionDialog()
        {
            if (Patient == null)
            {
                Automator.Utility.MessageBox.Show(Properties.Resources.StringNoPatientAcquisitionError, Properties.Resources.StringError, ParentForm);
                return;
            }

            if (!ConnectorManager.AreConnectorsLoaded)
            {
                Automator.Utility.MessageBox.Show(Properties.Resources.StringNoConnectorAcquisitionError, Properties.Resources.StringError, ParentForm);
                return;
            }

            CloseDialogs(closePinned: true);

            // Codes are posted before the acquisition is requested. The VALDETIA baseline is taken
            // before the request, so models from this acquisition can be told apart.
            using (AcquisitionDialog dialog = new AcquisitionDialog(Logger))
            {
                dialog.ReadAcquisitionPresets();
                dialog.AddAvailableConnectors(ConnectorManager.Connectors, LicenseManager.PremierConnectors);
                dialog.InitializeProviders(PelneroHelper.GetRallatoProviders(), _providerId);
                dialog.ShowDialog(ParentForm);

                if (dialog.DialogResult != DialogResult.OK)
                {
                    return;
                }

                AcquisitionPreset preset = dialog.GetSelectedAcquisitionPreset();
                IConnector connector = dialog.GetSelectedConnector();
                string providerId = dialog.GetSelectedProviderId();

                AcquisitionRequest request = new AcquisitionRequest()
                {
                    Guid = System.Guid.NewGuid().ToString(),
                    AcquisitionPreset = preset.Name,
                    AcquisitionDescription = preset.Description,
                    Category = preset.AssetCategory,
                    ToothNumbers = GetSelectedTeethFromChart()
                };

                // AdditionalDataKeys and AdditionalDataValues are parallel arrays, and the value
                // at the index of the connector's ShortName is used. Keys {X, Y}, values {a, b}
                // and ShortName Y give b.
                if (preset.AdditionalDataKeys != null && preset.AdditionalDataKeys.Contains(connector.ShortName))
                {
                    request.AdditionalData = preset.AdditionalDataValues[Array.IndexOf(preset.AdditionalDataKeys, connector.ShortName)];
                }

                if (dialog.GetCreateValdetiaCase())
                {
                    // The baseline is the set of STL and PLY models with a diagnostic known now.
                    // _valdetiaCaseModels is reset to null, so the next successful metadata load
                    // picks the models that are not in the baseline.
                    _creatingValdetiaCase = true;
                    _preValdetiaCaseModels = ConnectorManager.ConnectorMetadata.Where((m) => m.IsDiagnosticAvailable &&
                        (m.DiagnosticFormat == DataFormat.Stl || m.DiagnosticFormat == DataFormat.Ply)).ToArray();
                    _valdetiaCaseModels = null;
                }

                if (!preset.DoNotPostCodes)
                {
                    PostCodes(providerId, preset);
                }
                RequestAcquisition(connector, request);
            }
        }

        /// <summary>
        /// Opened after posted-procedure detection finds presets covering the posted codes. Only
        /// premier connectors are offered, and with none, nothing is shown. Codes are not posted
        /// here because they were already posted in the chart.
        /// </summary>
        void CreateCodePostAcquisitionDialog(string[] codes, AcquisitionPreset[] presets)
        {
            if (!ConnectorManager.AreConnectorsLoaded)
            {
                return;
            }

            IConnector[] premierConnectors = ConnectorManager.Connectors.Where((c) => LicenseManager.PremierConnectors.Contains(c.Guid)).ToArray();
            if (premierConnectors.Length == 0)
            {
                return;
            }

            CloseDialogs(closePinned: true);

            using (CodePostAcquisitionDialog dialog = new CodePostAcquisitionDialog())
            {
                dialog.AddCodes(codes);
                dialog.AddAvailableConnectors(premierConnectors);
                dialog.AddAcquisitionPresets(presets);
                dialog.ShowDialog(ParentForm);

                if (dialog.DialogResult != DialogResult.OK)
                {
                    return;
                }

                AcquisitionPreset preset = dialog.GetSelectedAcquisitionPreset();
                IConnector connector = dialog.GetSelectedConnector();

                AcquisitionRequest request = new AcquisitionRequest()
                {
                    Guid = System.Guid.NewGuid().ToString(),
                    AcquisitionPreset = preset.Name,
                    AcquisitionDescription = preset.Description,
                    Category = preset.AssetCategory,
                    ToothNumbers = GetSelectedTeethFromChart()
                };

                if (preset.AdditionalDataKeys != null && preset.AdditionalDataKeys.Contains(connector.ShortName))
                {
                    request.AdditionalData = preset.AdditionalDataValues[Array.IndexOf(preset.AdditionalDataKeys, connector.ShortName)];
                }

                RequestAcquisition(connector, request);
            }
        }

        void CreateAcquisitionOccurredCodePostDialog(ConnectorAcquisition connectorAcquisition)
        {
            // Only acquisitions on premier connectors get a code post prompt. The connector must
            // be among ConnectorManager.Connectors, or First throws. Only codes are posted here;
            // no acquisition is requested.
            if (!LicenseManager.PremierConnectors.Contains(connectorAcquisition.ConnectorGuid))
            {
                return;
            }

            CloseDialogs(closePinned: true);

            IConnector connector = ConnectorManager.Connectors.First((c) => c.Guid == connectorAcquisition.ConnectorGuid);
            using (AcquisitionOccurredCodePostDialog dialog = new AcquisitionOccurredCodePostDialog())
            {
                dialog.ReadAcquisitionPresets();
                dialog.AddConnector(connector);
                dialog.InitializeProviders(PelneroHelper.GetRallatoProviders(), _providerId);
                dialog.ShowDialog(ParentForm);

                if (dialog.DialogResult != DialogResult.OK)
                {
                    return;
                }

                AcquisitionPreset preset = dialog.GetSelectedAcquisitionPreset();
                string providerId = dialog.GetSelectedProviderId();

                PostCodes(providerId, preset);
            }
        }

        void CreateValdetiaCase()
        {
            // The models are captured and the case state cleared before any work starts, so a
            // later DiagnosticsComplete cannot start a second case even if this one fails.
            ConnectorMetadata[] models = _valdetiaCaseModels;
            _creatingValdetiaCase = false;
            _preValdetiaCaseModels = null;
            _valdetiaCaseModels = null;

            try
            {
                // Temp Directory
                string tempFiles = Path.Combine(Path.GetTempPath(), string.Format("SmartImage_VALDETIA_{0}", DateTime.Now.Ticks));
                try
                {
                    Directory.CreateDirectory(tempFiles);
                }
                catch
                {
                    Logger.LogError("Couldn't create VALDETIA case temp directory at: " + tempFiles);
                    throw;
                }

                // VALDETIA Cases
                int index = 1;
                // Files are numbered from 1, and the number advances only when a file is written,
                // so an uncached diagnostic leaves no gap. Three models with the second uncached
                // give Model_1 and Model_2. A format other than STL or PLY throws and abandons the
                // whole case.
                foreach (ConnectorMetadata model in models)
                {
                    string path = Path.Combine(tempFiles, string.Format("Model_{0}", index));
                    switch (model.DiagnosticFormat)
                    {
                        case DataFormat.Stl:
                            path = Path.ChangeExtension(path, "stl");
                            break;
                        case DataFormat.Ply:
                            path = Path.ChangeExtension(path, "ply");
                            break;
                        default:
                            throw new Exception(string.Format("Invalid diagnostic format: {0}", model.DiagnosticFormat));
                    }

                    ConnectorAssetPair assetPair = new ConnectorAssetPair(model.ConnectorGuid, model.Guid);
                    if (!ConnectorManager.HasCachedDiagnostic(assetPair))
                    {
                        Logger.LogError("Missing diagnostic in create VALDETIA lab case! Connector: " + model.ConnectorGuid + " Guid: " + model.Guid);
                        continue;
                    }
                    ConnectorDiagnostic diagnostic = ConnectorManager.GetCachedDiagnostic(assetPair);
                    try
                    {
                        File.WriteAllBytes(path, diagnostic.DiagnosticData);
                    }
                    catch
                    {
                        Logger.LogError("Couldn't save VALDETIA case temp model at: " + path);
                        throw;
                    }
                    index += 1;
                }

                // Create VALDETIA Case
                string valdetiaArgs = "newsmartimage -patient-pm-id=" + Patient.PatGuid + " -files=\"" + tempFiles + "\"";
                // The program at ValdetiaPath is started with the patient guid and the folder that
                // holds the model files. Any failure above, including a rethrown inner one, ends
                // in the outer catch with a log entry and a message box.
                try
                {
                    Process.Start(Automator.Pelnero.Valdetia.ValdetiaPath, valdetiaArgs);
                }
                catch
                {
                    Logger.LogError("Error launching VALDETIA. Arguments: " + valdetiaArgs);
                    throw;
                }
            }
            catch (Exception e)
            {
                Logger.LogError("Error created new VALDETIA lab case: " + e.Message);
                Logger.LogError(e);
                Automator.Utility.MessageBox.Show(Properties.Resources.StringValdetiaError, Properties.Resources.StringError, ParentForm);
            }
        }

        void RequestAcquisition(IConnector connector, AcquisitionRequest request)
        {
            // The guid is recorded before the request, so an AcquisitionOccurred raised for it,
            // even during the call, is recognized as this panel's own.
            _acquisitionRequests.Add(request.Guid);
            ConnectorManager.RequestAcquisition(connector.Guid, request, Patient);
        }

        void PostCodes(string providerId, AcquisitionPreset preset)
        {
            if (preset.Codes.Length == 0)
            {
                return;
            }

            // Builds one Procedure XML per code, and DoNotApplyCharges adds a zero Amount. A
            // preset with no codes posts nothing.
            object[] data = new object[preset.Codes.Length];
            for (int i = 0; i < preset.Codes.Length; i++)
            {
                XElement element = new XElement("Procedure",
                    new XElement("Patguid", Patient.PatGuid),
                    new XElement("ADACode", preset.Codes[i]),
                    new XElement("proceduretype", 102), //(int)EProcType.Diagnostic
                    new XElement("ProvId", providerId),
                    new XElement("DoNotBillInsurance", preset.DoNotBillInsurance)
                );
                if (preset.DoNotApplyCharges)
                {
                    element.Add(new XElement("Amount", "0"));
                }

                data[i] = element.ToString();
            }

            // While the flag is set, procedures the broker reports as added are collected by
            // ProcedureAdded for the update pass below.
            _addingProcedure = true;
            _addedProcedures.Clear();

            bool requiresSubmit = false;
            for (int i = 0; i < preset.Codes.Length; i++)
            {
                IBrokerRequestResult brokerResult = _broker.MakeRequest(this, "Procedure", "Add", data[i]);
                if (!brokerResult.Success)
                {
                    Logger.LogWarning("Failed to add procedure " + preset.Codes[i] + " via broker for " + preset.Name + ". Using secondary method.");

                    try
                    {
                        // Set before the fallback runs, so the update pass happens even if the
                        // fallback throws. The fallback uses reflection to put the single code
                        // into the chart form's private CachedProcCodes and to invoke its private
                        // SubmitCachedProcCodeRequest with Completed status.
                        requiresSubmit = true;

                        object mainForm = ParentForm;
                        if (mainForm == null)
                        {
                            throw new NullReferenceException("ParentForm was null.");
                        }

                        Type chartingForm = mainForm.GetType();
                        PropertyInfo cachedProcCodes = chartingForm.GetProperty("CachedProcCodes", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (cachedProcCodes == null)
                        {
                            throw new NullReferenceException("CachedProcCodes property was null.");
                        }
                        cachedProcCodes.SetValue(mainForm, new string[] { preset.Codes[i] });

                        MethodInfo submitCachedProcCodeRequestMethod = chartingForm.GetMethod("SubmitCachedProcCodeRequest", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (submitCachedProcCodeRequestMethod == null)
                        {
                            throw new NullReferenceException("SubmitCachedProcCodeRequest method was null.");
                        }
                        submitCachedProcCodeRequestMethod.Invoke(mainForm, new object[] { Rallato.Common.Progress.EChartStatus.Completed });
                    }
                    catch (Exception e)
                    {
                        Logger.LogError("Procedure post failure.");
                        Logger.LogError((string)data[i]);
                        Logger.LogError(e);
                        Automator.Utility.MessageBox.Show(Properties.Resources.StringPostProcedureError, Properties.Resources.StringError, ParentForm);
                    }
                }
            }

            // Runs only when a fallback ran. Each collected procedure whose provider, billing flag
            // or amount differs from the preset is updated through the broker. With
            // DoNotApplyCharges set, a procedure added with amount 85 is updated to 0. Otherwise
            // its own amount is kept, so only provider or billing differences trigger an update.
            if (requiresSubmit)
            {
                foreach (Pelnero.Procedure procedure in _addedProcedures)
                {
                    string amount = preset.DoNotApplyCharges ? "0" : procedure.Amount;
                    if (procedure.ProviderId != providerId || procedure.DoNotBillInsurance != preset.DoNotBillInsurance || procedure.Amount != amount)
                    {
                        XElement element = new XElement("Procedure",
                            new XElement("ProcedureId", procedure.ProcedureId),
                            new XElement("Patguid", Patient.PatGuid),
                            new XElement("ProvId", providerId),
                            new XElement("DoNotBillInsurance", preset.DoNotBillInsurance),
                            new XElement("Amount", amount)
                        );
                        IBrokerRequestResult brokerResult = _broker.MakeRequest(this, "Procedure", "Update", element.ToString());
                        PelneroHelper.CheckBrokerRequestResult(brokerResult, "Procedure", "Update");
                    }
                }
            }

            // The flag and the list are reset at the end, so later Procedure Add notifications go
            // back to posted-procedure detection.
            _addingProcedure = false;
            _addedProcedures.Clear();
        }
        #endregion
        #region Peek
        PeekDialog _peekDialog = null;

        /// <summary>
        /// Requires a patient and at least one tooth.
        /// </summary>
        void CreatePeekDialog(int[] toothNumbers, PeekFilter filter)
        {
            if (Patient == null)
            {
                Automator.Utility.MessageBox.Show(Properties.Resources.StringNoPatientPeekError, Properties.Resources.StringError, ParentForm);
                return;
            }

            if (toothNumbers.Length == 0)
            {
                Automator.Utility.MessageBox.Show(Properties.Resources.StringNoTeethPeekError, Properties.Resources.StringError, ParentForm);
                return;
            }

            AssetCategory[] filterCategories = new AssetCategory[] { };
            switch (filter)
            {
                case PeekFilter.All:
                    filterCategories = new[]
                    {
                        AssetCategory.IntraoralXray,
                        AssetCategory.IntraoralColor,
                        AssetCategory.ThreeDeeVolume,
                        AssetCategory.ThreeDeeModel,
                        AssetCategory.ThreeDeeModel,
                        AssetCategory.ThreeDeeVolume,
                        AssetCategory.ThreeDeeModel
                    };
                    break;
                case PeekFilter.XraysVolumes:
                    filterCategories = new[]
                    {
                        AssetCategory.IntraoralXray,
                        AssetCategory.ThreeDeeVolume,
                        AssetCategory.ThreeDeeVolume
                    };
                    break;
                case PeekFilter.PhotographsModels:
                    filterCategories = new[]
                    {
                        AssetCategory.IntraoralColor,
                        AssetCategory.ThreeDeeModel,
                        AssetCategory.ThreeDeeModel
                    };
                    break;
            }

            // Matches non-viewset bitmap diagnostics in the filter's categories whose teeth
            // overlap the array DuplicateFdiTeeth returns for the selection. Assets with no tooth
            // numbers match every selection. Results are sorted with the newest acquisition first.
            int[] duplicatedTeeth = ToothUtility.DuplicateFdiTeeth(toothNumbers);
            ConnectorMetadata[] metadata = ConnectorManager.ConnectorMetadata.Where((m) => !m.IsAssetViewset && m.IsDiagnosticAvailable &&
                m.DiagnosticFormat == DataFormat.Bitmap && m.Categories.Intersect(filterCategories).Any() &&
                (m.ToothNumbers.Length == 0 || m.ToothNumbers.Intersect(duplicatedTeeth).Any())
            ).OrderByDescending((m) => m.AcquisitionDate).ToArray();

            CloseDialogs(closePinned: true);

            // _peekDialog is set before RequestUncachedDiagnostics, so that call sees it and
            // requests the diagnostic for the item Peek shows first.
            _peekDialog = new PeekDialog()
            {
                ConnectorManager = ConnectorManager,
                Metadata = metadata,
                DesktopBounds = GetPeekBounds()
            };
            _peekDialog.InitializeDialog(toothNumbers);

            RequestUncachedDiagnostics();

            _peekDialog.DiagnosticRequested += _peekDialog_DiagnosticRequested;
            _peekDialog.DiagnosticDialogRequested += _peekDialog_DiagnosticDialogRequested;
            _peekDialog.AssetLoadRequested += _peekDialog_AssetLoadRequested;
            _peekDialog.ResizeRequested += _peekDialog_ResizeRequested;
            _peekDialog.FormClosed += _peekDialog_FormClosed;

            _peekDialog.Show();
        }

        Rectangle GetPeekBounds()
        {
            if (!AutomatorSettings.AreBoundsValid(AutomatorSettings.PeekBounds))
            {
                return GetChartBounds();
            }
            return AutomatorSettings.PeekBounds;
        }

        void _peekDialog_DiagnosticRequested(object sender, EventArgs e)
        {
            RequestUncachedDiagnostics();
        }

        void _peekDialog_DiagnosticDialogRequested(object sender, ConnectorMetadata e)
        {
            CreateDiagnosticDialog(e);
        }

        void _peekDialog_AssetLoadRequested(object sender, ConnectorMetadata e)
        {
            CloseDialogs(closePinned: true);
            ConnectorManager.RequestAssetLoad(new ConnectorAssetPair(e.ConnectorGuid, e.Guid));
        }

        void _peekDialog_ResizeRequested(object sender, EventArgs e)
        {
            // Same toggle as Most Recent: the default bounds, or the full working area of the
            // dialog's screen.
            Rectangle defaultRect = GetPeekBounds();
            Rectangle maximizedRect = Screen.FromRectangle(_peekDialog.DesktopBounds).WorkingArea;

            if (_peekDialog.DesktopBounds == defaultRect)
            {
                _peekDialog.DesktopBounds = maximizedRect;
            }
            else if (_peekDialog.DesktopBounds == maximizedRect)
            {
                _peekDialog.DesktopBounds = defaultRect;
            }
            else if (defaultRect.Contains(_peekDialog.DesktopBounds))
            {
                _peekDialog.DesktopBounds = defaultRect;
            }
            else
            {
                _peekDialog.DesktopBounds = maximizedRect;
            }
        }

        void _peekDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_peekDialog == null)
            {
                return;
            }

            // If it's the chart size then we assume the user is trying to restore default.
            // If it's a maximized screen size then we assume the user is maximizing the dialog.
            if (_peekDialog.DesktopBounds != GetChartBounds() &&
                _peekDialog.DesktopBounds != Screen.FromRectangle(_peekDialog.DesktopBounds).WorkingArea)
            {
                AutomatorSettings.PeekBounds = _peekDialog.DesktopBounds;
            }

            _peekDialog.Dispose();
            _peekDialog = null;
        }
        #endregion
        #region Preferences
        void previewPanel_RequestPreferencesDialog(object sender, EventArgs e)
        {
            // Dialogs close before the modal preferences dialog opens on the host form.
            CloseDialogs(closePinned: true);
            using (PreferencesDialog dialog = new PreferencesDialog(Logger, ConnectorManager.Connectors))
            {
                dialog.ShowDialog(ParentForm);
            }
        }
        #endregion
        #endregion
        #region Automatic Update
        void ChartPanel_Load(object sender, EventArgs e)
        {
            // The check runs on a pool thread. The continuation runs on the UI thread and shows
            // the update dialog only when the check returns true.
            Task.Run<bool>(() =>
            {
                return PerformMinimumAutoUpdateCheck(Logger);
            }).ContinueWith((task) =>
            {
                if (!task.Result)
                {
                    return;
                }

                // Show the auto update dialog.
                Logger.LogInfo("Showing update dialog.");
                using (AutoUpdateDialog dialog = new AutoUpdateDialog(Logger, AutomatorSettings.AutoUpdateUrl))
                {
                    dialog.ShowDialog(this);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Returns true only when an update URL is configured, at least seven days have passed
        /// since the last recorded check, and AutoUpdate reports that the dialog should be shown. A
        /// last check three days ago is skipped, while one eight days ago checks again. The time is
        /// stored before the check, so a failing check still waits seven days before retrying.
        /// Errors are logged and return false.
        /// </summary>
        async Task<bool> PerformMinimumAutoUpdateCheck(CompositeLogger logger)
        {
            if (string.IsNullOrEmpty(AutomatorSettings.AutoUpdateUrl))
            {
                logger.LogInfo("Update URL is not configured. Skipping update check.");
                return false;
            }

            // Limit to one check every seven days.
            if (DateTime.TryParse(AutomatorSettings.LastUpdateCheck, out DateTime lastUpdateCheck) &&
                DateTime.UtcNow - lastUpdateCheck < TimeSpan.FromDays(7))
            {
                logger.LogInfo("Check for updates was done recently. Skipping update check.");
                return false;
            }

            logger.LogInfo("Checking for updates.");
            AutomatorSettings.LastUpdateCheck = DateTime.UtcNow.ToString("o", System.Globalization.CultureInfo.InvariantCulture);

            bool showAutoUpdateDialog = false;
            try
            {
                AutoUpdate autoUpdate = new AutoUpdate(logger);
                showAutoUpdateDialog = await autoUpdate.PerformMinimumAutoUpdateCheck(AutomatorSettings.AutoUpdateUrl);
            }
            catch (Exception e)
            {
                logger.LogError("An error occurred while checking for updates.");
                logger.LogError(e);
            }
            return showAutoUpdateDialog;
        }
        #endregion
    }
}
