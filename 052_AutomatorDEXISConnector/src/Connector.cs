using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Automator.Connector;
using Automator.DEXISConnector.KavoIntegrator;
using Automator.DEXISConnector.Properties;
using Automator.Utility;
using BitFactory.Logging;

namespace Automator.DEXISConnector
{
    /// <summary>
    /// Plug-in that reads the selected patient's media through the Premium Integrator service
    /// (KavoClient). Metadata, preview and diagnostic requests each run on their own
    /// BackgroundWorker; a second request of the same kind throws until the first has finished.
    /// </summary>
    public class Connector : IConnector
    {
        public static readonly CompositeLogger Logger = new CompositeLogger();

        private readonly KavoClient _client;
        private readonly object _locker = new object();
        private Patient _patient;
        private readonly BackgroundWorker _metadataWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        private readonly BackgroundWorker _previewWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        private readonly BackgroundWorker _diagnosticWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

        private class WorkerArgs
        {
            public Patient Patient;
            public string[] Guids;
        }

        public Connector()
        {
            _metadataWorker.DoWork += _metadataWorker_DoWork;
            _previewWorker.DoWork += _previewWorker_DoWork;
            _diagnosticWorker.DoWork += _diagnosticWorker_DoWork;
            Hook(_metadataWorker, o => MetadataReady?.Invoke(this, (AssetMetadata)o), e => MetadataError?.Invoke(this, e), () => MetadataComplete?.Invoke(this, EventArgs.Empty), () => MetadataCancelled?.Invoke(this, EventArgs.Empty));
            Hook(_previewWorker, o => PreviewReady?.Invoke(this, (AssetPreview)o), e => PreviewError?.Invoke(this, e), () => PreviewsComplete?.Invoke(this, EventArgs.Empty), () => PreviewsCancelled?.Invoke(this, EventArgs.Empty));
            Hook(_diagnosticWorker, o => DiagnosticReady?.Invoke(this, (AssetDiagnostic)o), e => DiagnosticError?.Invoke(this, e), () => DiagnosticsComplete?.Invoke(this, EventArgs.Empty), () => DiagnosticsCancelled?.Invoke(this, EventArgs.Empty));
            ConfigureLogging();
            _client = new KavoClient();
        }

        private void ConfigureLogging()
        {
            if (ConnectorSettings.EnableLogging)
            {
                if (Logger.FindLogger(nameof(TraceLogger)) == null)
                    Logger.AddLogger(nameof(TraceLogger), new TraceLogger());
                if (Logger.FindLogger(nameof(RollingFileLogger)) == null)
                    Logger.AddLogger(nameof(RollingFileLogger), new RollingFileLogger(new RollingFileLogger.RollOverDateStrategy(Path.Combine(IniSettingsUtility.UserAppDataPath, "DEXIS_Connector_{timestamp:yyyy_MM_dd}.txt"))));
            }
            Logger.Application = "DEXIS Connector";
            Logger.LogInfo($"Assembly load. Version: {Assembly.GetExecutingAssembly().GetName().Version}");
        }

        public string Guid => "fd51dd19-fe84-4d17-8d5d-80477ac8bdc5";
        public string ShortName => "DEXIS";
        public string LongName => "DEXIS Imaging";
        public Bitmap ToolbarIcon => Resources.DEXIS;
        public AssetCategory[] AcquisitionCapabilities => new[] { AssetCategory.IntraoralRadiograph, AssetCategory.ExtraoralRadiograph, AssetCategory.IntraoralPhotograph, AssetCategory.ExtraoralPhotograph };

        public void SetLicensingInformation(string additionalInfo) { }

        public void SelectPatient(Patient patient)
        {
            Logger.LogInfo($"SelectPatient. Id: {patient.Guid}");
            _patient = patient;
        }

        public void ClearPatient()
        {
            Logger.LogInfo("ClearPatient.");
            _patient = null;
        }

        public void RequestMetadata() => Start(_metadataWorker, "Metadata", new string[0]);
        public void CancelMetadataRequest() => _metadataWorker.CancelAsync();
        public event EventHandler<AssetMetadata> MetadataReady;
        public event EventHandler<Exception> MetadataError;
        public event EventHandler MetadataComplete;
        public event EventHandler MetadataCancelled;

        public void RequestPreviews(string[] guids) => Start(_previewWorker, "Preview", guids);
        public void CancelPreviewsRequest() => _previewWorker.CancelAsync();
        public event EventHandler<AssetPreview> PreviewReady;
        public event EventHandler<Exception> PreviewError;
        public event EventHandler PreviewsComplete;
        public event EventHandler PreviewsCancelled;

        public void RequestDiagnostics(string[] guids, bool includeAIDiagnostics) => Start(_diagnosticWorker, "Diagnostic", guids);
        public void CancelDiagnosticsRequest() => _diagnosticWorker.CancelAsync();
        public event EventHandler<AssetDiagnostic> DiagnosticReady;
        public event EventHandler<Exception> DiagnosticError;
        public event EventHandler DiagnosticsComplete;
        public event EventHandler DiagnosticsCancelled;

        /// <summary>
        /// Opens the image in DEXview when that setting is on, otherwise the patient in DEXIS.
        /// </summary>
        public void RequestAssetLoad(string guid)
        {
            Logger.LogInfo($"RequestAssetLoad. Guid: {guid}");
            EnsureConnected();
            var response = ConnectorSettings.UseDexView
                ? _client.Open2dPresentation(guid).GetAwaiter().GetResult()
                : _client.Open2dImaging(_patient, "open", null).GetAwaiter().GetResult();
            CheckResponse(response);
        }

        public void RequestAcquisition(AcquisitionRequest request, Patient patient)
        {
            Logger.LogInfo($"RequestAcquisition. Request: {request.AcquisitionPreset}");
            EnsureConnected();
            CheckResponse(_client.Open2dImaging(patient, "acquire", KavoClient.CategoryToModality(request.Category)).GetAwaiter().GetResult());
        }

        public event EventHandler<AcquisitionMetadata> AcquisitionOccurred;

        public void RequestIntegration(Patient patient)
        {
            Logger.LogInfo($"RequestIntegration. Id: {patient.Guid}");
            EnsureConnected();
            CheckResponse(_client.Open2dImaging(patient, "open", null).GetAwaiter().GetResult());
        }

        public UserControl GetSettingsControl() => new SettingsControl();

        /// <summary>
        /// A service that can't be reached is restarted once before the connection is tried again.
        /// </summary>
        private void EnsureConnected()
        {
            lock (_locker)
            {
                try
                {
                    _client.Connect(CancellationToken.None).GetAwaiter().GetResult();
                }
                catch (Exception ex)
                {
                    Logger.LogWarning("Connect failed, restarting Premium Integrator: " + ex.Message);
                    KavoClient.RestartPremiumIntegrator();
                    _client.Connect(CancellationToken.None).GetAwaiter().GetResult();
                }
            }
        }

        private static void CheckResponse(Response response)
        {
            if (!string.IsNullOrEmpty(response?.errorMessage))
                throw new Exception($"Premium Integrator returned {response.statusCode}: {response.errorMessage}");
        }

        private void Start(BackgroundWorker worker, string kind, string[] guids)
        {
            Logger.LogInfo($"Request{kind}. Length: {guids.Length}");
            if (worker.IsBusy)
                throw new Exception(kind + " request is already in progress.");
            worker.RunWorkerAsync(new WorkerArgs { Patient = _patient, Guids = guids });
        }

        private void Hook(BackgroundWorker worker, Action<object> ready, Action<Exception> error, Action complete, Action cancelled)
        {
            worker.ProgressChanged += (s, e) =>
            {
                if (e.UserState is Exception ex) { Logger.LogError(ex); error(ex); }
                else ready(e.UserState);
            };
            worker.RunWorkerCompleted += (s, e) =>
            {
                if (e.Error != null) { Logger.LogError(e.Error); error(e.Error); }
                if (e.Cancelled) cancelled(); else complete();
            };
        }

        private void _metadataWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = (WorkerArgs)e.Argument;
            EnsureConnected();
            var info = _client.GetPatientInfo(args.Patient.Guid, CancellationToken.None).GetAwaiter().GetResult();
            if (!string.IsNullOrEmpty(info.errorMessage) || info.mediaCount == 0)
            {
                Logger.LogInfo($"No media for patient: {info.errorMessage}");
                return;
            }

            var media = _client.GetPatientMedia(args.Patient.Guid, info.mediaCount, CancellationToken.None).GetAwaiter().GetResult();
            foreach (var image in (media.exams ?? new KavoExam[0]).SelectMany(exam => exam.images ?? new KavoImage[0]))
            {
                if (_metadataWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                try
                {
                    _metadataWorker.ReportProgress(0, new AssetMetadata
                    {
                        Guid = image.id,
                        Categories = new[] { KavoClient.ModalityToCategory(image.modality) },
                        AcquisitionDate = DateTime.Parse(image.acqDateTime, System.Globalization.CultureInfo.InvariantCulture).ToUniversalTime(),
                        ToothNumbers = image.teeth ?? new int[0],
                        IsDiagnosticAvailable = true,
                        DiagnosticFormat = DataFormat.Bitmap
                    });
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Error retrieving metadata asset: {image.id}");
                    _metadataWorker.ReportProgress(0, ex);
                }
            }
        }

        private void _previewWorker_DoWork(object sender, DoWorkEventArgs e) =>
            LoadImages((BackgroundWorker)sender, e, guid => new AssetPreview { Guid = guid, PreviewImage = LoadMedia(_client.GetMediaLocationById(guid, ConnectorSettings.EnableFilters, 640, 480, CancellationToken.None).GetAwaiter().GetResult()) });

        private void _diagnosticWorker_DoWork(object sender, DoWorkEventArgs e) =>
            LoadImages((BackgroundWorker)sender, e, guid => new AssetDiagnostic { Guid = guid, DiagnosticImage = LoadMedia(_client.GetMediaLocationById(guid, ConnectorSettings.EnableFilters, CancellationToken.None).GetAwaiter().GetResult()) });

        /// <summary>
        /// A failure on one guid is reported and the loop moves on to the next.
        /// </summary>
        private void LoadImages(BackgroundWorker worker, DoWorkEventArgs e, Func<string, object> load)
        {
            EnsureConnected();
            foreach (var guid in ((WorkerArgs)e.Argument).Guids)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                try
                {
                    worker.ReportProgress(0, load(guid));
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Error retrieving image: {guid}");
                    worker.ReportProgress(0, ex);
                }
            }
        }

        /// <summary>
        /// The service answers with a file location (a path or file: URI) for the media.
        /// </summary>
        private static Bitmap LoadMedia(GetMediaLocationByIdResponse response)
        {
            CheckResponse(response);
            string path = Uri.TryCreate(response.href, UriKind.Absolute, out Uri uri) && uri.IsFile ? uri.LocalPath : response.href;
            return BitmapUtility.LoadBitmapFromFile(path);
        }
    }
}
