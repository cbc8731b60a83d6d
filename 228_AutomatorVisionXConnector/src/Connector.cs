/*
 * Exposes an external imaging program to the host as an IConnector. The host selects a patient,
 * then asks for asset metadata, previews and diagnostic images. Each kind of request has its own
 * BackgroundWorker, which calls the static VDDSLink helpers and hands results back through events.
 * In every worker, DoWork reports each result or exception through ReportProgress, and
 * RunWorkerCompleted then raises an error, cancelled or complete event. The shared _locker
 * serializes this instance's VDDSLink calls, because they all write, poll and delete one exchange
 * INI file. The patient from SelectPatient is copied into the worker arguments when a request
 * starts, so selection should come first.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Automator.Connector;
using Automator.Utility;
using Automator.VisionXConnector.VDDSLink;

using BitFactory.Logging;

#endregion

namespace Automator.VisionXConnector
{
    public class Connector : IConnector
    {
		#region Static Fields

		/// <summary>
		/// Static, so it is shared by every Connector instance and by VDDSLink, which logs through
		/// Connector.Logger. ConfigureLogging adds child loggers only when they are missing, so
		/// building several instances does not duplicate output.
		/// </summary>
		public static readonly CompositeLogger Logger = new CompositeLogger();

		#endregion
        
        #region Private Fields

        /// <summary>
        /// Set by SelectPatient and cleared by ClearPatient. Each Request* method copies it into
        /// WorkerArgs at call time, so a later patient change does not affect a job that is already
        /// running.
        /// </summary>
        private Patient _patient;
		/// <summary>
		/// Guards every VDDSLink call and the deletion of the exchange file, so two workers of this
		/// instance never write or poll the shared INI file at the same time.
		/// </summary>
		private readonly object _locker = new object();

		/// <summary>
		/// There is one worker per request kind, so metadata, preview and diagnostic jobs can run
		/// side by side. A second request of the same kind is refused while the first is still
		/// busy.
		/// </summary>
		private readonly BackgroundWorker _metadataWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
		private readonly BackgroundWorker _previewWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
		private readonly BackgroundWorker _diagnosticWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

		#endregion

		/// <summary>
		/// Wires each worker's DoWork, ProgressChanged and RunWorkerCompleted handlers before any
		/// request can start them, then sets up logging.
		/// </summary>
		public Connector()
        {
			// Hook up worker events
			_metadataWorker.DoWork += _metadataWorker_DoWork;
			_metadataWorker.ProgressChanged += _metadataWorker_ProgressChanged;
			_metadataWorker.RunWorkerCompleted += _metadataWorker_RunWorkerCompleted;
			_previewWorker.DoWork += _previewWorker_DoWork;
			_previewWorker.ProgressChanged += _previewWorker_ProgressChanged;
			_previewWorker.RunWorkerCompleted += _previewWorker_RunWorkerCompleted;
			_diagnosticWorker.DoWork += _diagnosticWorker_DoWork;
			_diagnosticWorker.ProgressChanged += _diagnosticWorker_ProgressChanged;
			_diagnosticWorker.RunWorkerCompleted += _diagnosticWorker_RunWorkerCompleted;

            ConfigureLogging();
        }

        #region IConnector Methods

		public string Guid => "49c42819-6d52-4509-9e62-19d980d93b7b";

		public string ShortName => "VisionX";

		public string LongName => "Air Techniques VisionX";

		public Bitmap ToolbarIcon => Properties.Resources.Logo;

		public AssetCategory[] AcquisitionCapabilities => new[] { AssetCategory.IntraOralStill, AssetCategory.ExtraOralStill };
        
        public void SetLicensingInformation(string additionalInfo)
        {
        }

		/// <summary>
		/// Remembers the patient for later requests and removes leftovers of earlier exchanges: the
		/// temp image folder's files and the exchange INI. This way a stale READY or stale result
		/// keys cannot be read back. A null patient throws at the log line before anything changes.
		/// </summary>
		public void SelectPatient(Patient patient)
        {
            Logger.LogInfo($"SelectPatient. Id: {patient.Guid}");
			_patient = patient;

            // Clean up existing VisionX files
            var tempImagesDir = Path.Combine(Path.GetTempPath(), "Vistasoft");
            // Directory.GetFiles throws if the Vistasoft temp folder does not exist, so the folder
            // is only listed once the external application has created it.
            foreach (var file in Directory.Exists(tempImagesDir) ? Directory.GetFiles(tempImagesDir) : new string[0])
            {
                File.Delete(file);
            }
            lock (_locker)
            {
                // Done under the lock because a worker may be partway through an exchange with
                // this file. File.Delete does not throw when the file is already absent.
                File.Delete(VDDSLink.VDDSLink.VddsFile);
            }
        }
        
        public void ClearPatient()
        {
            Logger.LogInfo($"ClearPatient.");
            _patient = null;
        }

		// Metadata Methods

		public void RequestMetadata()
        {
            Logger.LogInfo($"RequestMetadata.");
			// Refusing here gives a plain Exception with a readable message, since a
			// BackgroundWorker allows only one run at a time.
			if (_metadataWorker.IsBusy)
            {
				Logger.LogWarning($"Metadata worker is busy.");
                throw new Exception("Metadata request is already in progress.");
            }

			// Metadata needs no guid list, only the patient. If no patient is selected, Patient is
			// null and DoWork fails on args.Patient.Guid, which then surfaces through
			// RunWorkerCompleted as an error.
			var args = new WorkerArgs { Patient = _patient, Guids = new string[] { } };
			_metadataWorker.RunWorkerAsync(args);
        }
        
        public void CancelMetadataRequest()
        {
            Logger.LogInfo($"CancelMetadataRequest.");
			// CancellationPending stays true from CancelAsync until the next RunWorkerAsync. A
			// second cancel before a new request therefore throws here, even if the job has
			// already finished.
			if (_metadataWorker.CancellationPending)
            {
				Logger.LogWarning($"Metadata worker cancellation pending.");
				throw new Exception("Metadata cancellation is already pending.");
            }

			// The metadata worker will handle cancelling
			_metadataWorker.CancelAsync();
        }
        
        public event EventHandler<AssetMetadata> MetadataReady;
        public event EventHandler<Exception> MetadataError;
        public event EventHandler MetadataComplete;
        public event EventHandler MetadataCancelled;

		// Preview Methods

		public void RequestPreviews(string[] guids)
        {
            Logger.LogInfo($"RequestPreviews. Length: {guids.Length}");
			if (_previewWorker.IsBusy)
            {
				Logger.LogWarning($"Preview worker is busy.");
                throw new Exception("Preview request is already in progress.");
            }

			// The guid list decides which thumbnails are loaded and in what order. An empty array
			// completes with no PreviewReady events.
			var args = new WorkerArgs { Patient = _patient, Guids = guids };
			_previewWorker.RunWorkerAsync(args);
        }
        
        public void CancelPreviewsRequest()
        {
            Logger.LogInfo($"CancelPreviewsRequest.");
			if (_previewWorker.CancellationPending)
            {
				Logger.LogWarning($"Preview worker cancellation pending.");
                throw new Exception("Preview cancellation is already pending.");
            }

			// The preview worker will handle cancelling
			_previewWorker.CancelAsync();
		}
        
        public event EventHandler<AssetPreview> PreviewReady;
        public event EventHandler<Exception> PreviewError;
        public event EventHandler PreviewsComplete;
        public event EventHandler PreviewsCancelled;

		// Diagnostic Methods

		public void RequestDiagnostics(string[] guids, bool includeAIDiagnostics)
        {
            Logger.LogInfo($"RequestDiagnostics. Length: {guids.Length}");
			if (_diagnosticWorker.IsBusy)
            {
				Logger.LogWarning($"Diagnostic worker is busy.");
                throw new Exception("Diagnostic request is already in progress.");
            }

			// Unlike previews, the diagnostic job never reads the patient: each guid is exported
			// on its own.
			var args = new WorkerArgs { Patient = _patient, Guids = guids };
			_diagnosticWorker.RunWorkerAsync(args);
        }
        
        public void CancelDiagnosticsRequest()
        {
            Logger.LogInfo($"CancelDiagnosticRequest.");
			if (_diagnosticWorker.CancellationPending)
            {
				Logger.LogWarning($"Diagnostic worker cancellation pending.");
                throw new Exception("Diagnostic cancellation is already pending.");
            }

			// The diagnostic worker will handle cancelling
			_diagnosticWorker.CancelAsync();
        }
        
        public event EventHandler<AssetDiagnostic> DiagnosticReady;
        public event EventHandler<Exception> DiagnosticError;
        public event EventHandler DiagnosticsComplete;
        public event EventHandler DiagnosticsCancelled;

		// Event Methods

		public event EventHandler<AcquisitionMetadata> AcquisitionOccurred;

		// Request Methods

		public void RequestAssetLoad(string guid)
        {
            Logger.LogInfo($"RequestAssetLoad. Guid: {guid}");

			lock (_locker)
			{
				// Only starts the viewer for this guid; nothing is awaited or reported back.
				VDDSLink.VDDSLink.OpenImage(guid);
			}
        }

		public void RequestAcquisition(AcquisitionRequest request, Patient patient)
        {
            Logger.LogInfo($"RequestAcquisition. Request: {request.AcquisitionPreset}");

			// The preset is only logged. The exchange registers the patient passed in, not
			// _patient, with the external program.
			lock (_locker)
			{
				VDDSLink.VDDSLink.RegisterPatient(patient);
			}
        }

		public void RequestIntegration(Patient patient)
        {
            Logger.LogInfo($"RequestIntegration. Id: {patient.Guid}");

			lock (_locker)
			{
				VDDSLink.VDDSLink.RegisterPatient(patient);
			}
        }

        public UserControl GetSettingsControl()
        {
            return null;
        }

        #endregion

        #region Worker Events

		/// <summary>
		/// Snapshot handed to RunWorkerAsync and read back from e.Argument in DoWork, so worker
		/// threads never touch _patient directly.
		/// </summary>
		private class WorkerArgs
        {
            public Patient Patient;
            public string[] Guids;
        }
        
        /// <summary>
        /// Runs on a pool thread. It fetches all image descriptions for the patient in one locked
        /// exchange, then turns each supported one into an AssetMetadata. A failure of that first
        /// exchange, such as a timeout, is not caught here and ends the run through e.Error.
        /// </summary>
        private void _metadataWorker_DoWork(object sender, DoWorkEventArgs e)
        {
			var args = (WorkerArgs)e.Argument;

			VisionXImage[] imageDescriptions;
			lock (_locker)
			{
				imageDescriptions = VDDSLink.VDDSLink.RequestImageDescriptions(args.Patient.Guid);
			}

			foreach (var imageDescription in imageDescriptions)
			{
				// Handle cancellation
				if (_metadataWorker.CancellationPending)
				{
					break;
				}

				try
				{
					// Skip unsupported image types
					if (imageDescription.TypeNR == 0 || (imageDescription.TypeNR >= 10 && imageDescription.TypeNR <= 18) || imageDescription.TypeNR == 21 || imageDescription.TypeNR == 22 || (imageDescription.TypeNR >= 24 && imageDescription.TypeNR <= 28) || imageDescription.TypeNR == 31)
					{
						// For example, TypeNR 12 lies in 10–18 and is skipped, while 23 passes on
						// and maps to IntraOralCamera. A type found in neither list makes
						// VisionXTypeToCategory throw; that is reported as a MetadataError without
						// stopping the loop.
						continue;
					}

					// Teeth
					int[] toothNumbers = VDDSLink.VDDSLink.ParseToothNumbers(imageDescription.ToothNumbers);
					// An image with at least one tooth number counts as intraoral and one without
					// as extraoral. For example, TEETH "0" parses to an empty array, so TypeNR 1
					// yields ExtraOralStill.
					var metadata = new AssetMetadata
					{
						Guid = imageDescription.Guid,
						Categories = new AssetCategory[] { VDDSLink.VDDSLink.VisionXTypeToCategory (imageDescription.TypeNR, toothNumbers.Length != 0) },
						AcquisitionDate = imageDescription.Date,
						ToothNumbers = toothNumbers
					};


					/* For diagnostics in VisionX, we use the orighinal image. We can determine which
						* image to use as diagnostic for an asset but we must also determine the diagnostic
						* format. */
					metadata.IsDiagnosticAvailable = !metadata.Categories.Contains(AssetCategory.Video);
					metadata.DiagnosticFormat = metadata.Categories.Contains(AssetCategory.Video) ? DataFormat.Path : DataFormat.Bitmap;

					// The percentage is unused. UserState carries either the metadata or an
					// exception, and ProgressChanged tells the two apart by type.
					_metadataWorker.ReportProgress(0, metadata);
				}
				catch (Exception ex)
				{
					Logger.LogError($"Error retrieving metadata asset: {imageDescription.Guid}"); 
					_metadataWorker.ReportProgress(0, ex);
				}
			}

			// Handle cancellation
			if (_metadataWorker.CancellationPending)
			{
				// Set whenever cancellation was requested before this check, even after the last
				// item was processed, so such a run reports cancelled rather than complete.
				e.Cancel = true;
			}
        }

        /// <summary>
        /// Raised on the thread that started the worker when that thread has a synchronization
        /// context, such as a UI thread, so subscribers are called there.
        /// </summary>
        private void _metadataWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// Check for exception
			var exception = e.UserState as Exception;
			if (exception != null)
			{
				Logger.LogError(exception);
				MetadataError?.Invoke(this, exception);
				return;
			}

			Logger.LogInfo($"MetadataReady.");
			MetadataReady?.Invoke(this, (AssetMetadata)e.UserState);
		}

		/// <summary>
		/// An exception from DoWork leaves Cancelled false, so MetadataError is followed by
		/// MetadataComplete. Only a cancelled run skips the complete event.
		/// </summary>
		private void _metadataWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Check for exception
			if (e.Error != null)
			{
				Logger.LogError(e.Error);
				MetadataError?.Invoke(this, e.Error);
			}

			// Check if cancelled
			if (e.Cancelled)
			{
				Logger.LogInfo($"MetadataCancelled.");
				MetadataCancelled?.Invoke(this, EventArgs.Empty);
				return;
			}
		
			Logger.LogInfo($"MetadataComplete.");
			MetadataComplete?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Fetches the thumbnail descriptions for the whole patient in one exchange. Then, for each
		/// requested guid, it finds the thumbnail path, loads the bitmap and deletes the file. A
		/// guid with no matching description makes First throw, which is reported as a PreviewError
		/// for that guid alone.
		/// </summary>
		private void _previewWorker_DoWork(object sender, DoWorkEventArgs e)
        {
			var args = (WorkerArgs)e.Argument;

			VisionXImage[] thumbnailDescriptions;
			lock (_locker)
			{
				thumbnailDescriptions = VDDSLink.VDDSLink.RequestThumbnailDescriptions(args.Patient.Guid);
			}

			foreach (var guid in args.Guids)
            {
                // Handle cancellation
				if (_previewWorker.CancellationPending)
                {
                    break;
                }
				
                try
                {
                    var preview = new AssetPreview { Guid = guid, AssetRects = null };
                    var previewFilePath = thumbnailDescriptions.First (i => i.Guid == guid).Path;
                    preview.PreviewImage = BitmapUtility.LoadBitmapFromFile(previewFilePath);
                    // Reached only after the bitmap has loaded; a load failure leaves the file on
                    // disk.
                    File.Delete(previewFilePath);
                    _previewWorker.ReportProgress(0, preview);
                }
                catch (Exception ex)
                {
                    Logger.LogError($"Error retrieving preview: {guid}");
					_previewWorker.ReportProgress(0, ex);
                }
            }

            // Handle cancellation
			if (_previewWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

		private void _previewWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// Check for exception
			var exception = e.UserState as Exception;
			if (exception != null)
			{
				Logger.LogError(exception);
				PreviewError?.Invoke(this, exception);
				return;
			}

			Logger.LogInfo($"PreviewReady.");
			PreviewReady?.Invoke(this, (AssetPreview)e.UserState);
		}

		private void _previewWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Check for exception
			if (e.Error != null)
			{
				Logger.LogError(e.Error);
				PreviewError?.Invoke(this, e.Error);
			}

			// Check if cancelled
			if (e.Cancelled)
			{
				Logger.LogInfo($"PreviewsCancelled.");
				PreviewsCancelled?.Invoke(this, EventArgs.Empty);
				return;
			}

			Logger.LogInfo($"PreviewsComplete.");
			PreviewsComplete?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Issues one export per guid, each under its own lock, so other workers' exchanges can run
		/// between guids. The exported file is loaded as the diagnostic bitmap and then deleted. A
		/// failure for one guid, including a timeout, becomes a DiagnosticError and the loop moves
		/// on to the next guid.
		/// </summary>
		private void _diagnosticWorker_DoWork(object sender, DoWorkEventArgs e)
        {
			var args = (WorkerArgs)e.Argument;

			foreach (var guid in args.Guids)
            {
                // Handle cancellation
				if (_diagnosticWorker.CancellationPending)
                {
                    break;
                }

                try
                {
					string patientImageFilePath;
					lock (_locker)
					{
						patientImageFilePath = VDDSLink.VDDSLink.RequestPatientImage(guid);
					}

					var diagnostic = new AssetDiagnostic { Guid = guid, DiagnosticImage = BitmapUtility.LoadBitmapFromFile(patientImageFilePath)};
					File.Delete(patientImageFilePath);

					_diagnosticWorker.ReportProgress(0, diagnostic);
				}
				catch (Exception ex)
                {
                    Logger.LogError($"Error retrieving diagnostic: {guid}");
					_diagnosticWorker.ReportProgress(0, ex);
                }
            }

			// Handle cancellation
			if (_diagnosticWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

		private void _diagnosticWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// Check for exception
			var exception = e.UserState as Exception;
			if (exception != null)
			{
				Logger.LogError(exception);
				DiagnosticError?.Invoke(this, exception);
				return;
			}

			Logger.LogInfo($"DiagnosticReady");
			DiagnosticReady?.Invoke(this, (AssetDiagnostic)e.UserState);
		}

		private void _diagnosticWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Check for exception
			if (e.Error != null)
			{
				Logger.LogError(e.Error);
				DiagnosticError?.Invoke(this, e.Error);
			}

			// Check if cancelled
			if (e.Cancelled)
			{
				Logger.LogInfo($"DiagnosticsCancelled.");
				DiagnosticsCancelled?.Invoke(this, EventArgs.Empty);
				return;
			}
		
			Logger.LogInfo($"DiagnosticsComplete.");
			DiagnosticsComplete?.Invoke(this, EventArgs.Empty);
		}

		#endregion

		#region Configure Logging

		/// <summary>
		/// Adds a trace logger and a daily rolling file logger only when EnableLogging is set, and
		/// only if they are not already on the static Logger. The version lines are logged either
		/// way and reach whatever loggers exist.
		/// </summary>
		private void ConfigureLogging()
        {
            var logDir = IniSettingsUtility.UserAppDataPath;
            if (ConnectorSettings.EnableLogging)
            {
                if (Logger.FindLogger(nameof(TraceLogger)) == null)
                {
                    Logger.AddLogger(nameof(TraceLogger), new TraceLogger());
                }

                if (Logger.FindLogger(nameof(RollingFileLogger)) == null)
                {
                    Logger.AddLogger(nameof(RollingFileLogger),
                        new RollingFileLogger(new RollingFileLogger.RollOverDateStrategy(Path.Combine(logDir, "VisionX_Connector_{timestamp:yyyy_MM_dd}.txt"))));
                }
            }

            Logger.Application = "VisionX Connector";
            
            Logger.LogInfo($"Assembly load. Version: {Assembly.GetExecutingAssembly().GetName().Version}");
            Logger.LogInfo($"Operating system version string: {Environment.OSVersion.VersionString}");

            // Remove log files older than 30 days
            try
            {
                // Age is measured from creation time. A file created 31 days ago gives 31 >= 30
                // and is deleted; one from 29 days ago is kept.
                var filesToDelete = Directory.GetFiles(logDir, "VisionX_Connector_*.txt").Where(logfilePath => (DateTime.Now - File.GetCreationTime(logfilePath)).TotalDays >= 30);
                foreach (var logfilePath in filesToDelete)
                {
                    File.Delete(logfilePath);
                }
            }
            catch (Exception e)
            {
                // Cleanup failures are logged and do not stop construction; a missing log folder,
                // for example, makes GetFiles throw.
                Logger.LogError(e);
            }
        }

        #endregion
    }

    /// <summary>
    /// Static view of the connector's INI file. Each property reads or writes its value through
    /// IniSettingsUtility on every access, and each is tagged with a section and a default value.
    /// </summary>
    public static class ConnectorSettings
    {
        #region Utilities

        private static string IniFilename => "VisionX Connector.ini";

        private static object ReadPropertyValue(string propertyName)
        {
            return IniSettingsUtility.ReadPropertyValue(typeof(ConnectorSettings), IniFilename, propertyName);
        }

        private static void WritePropertyValue(string propertyName, object value)
        {
            IniSettingsUtility.WritePropertyValue(typeof(ConnectorSettings), IniFilename, propertyName, value);
        }

        #endregion
        
        [SettingSection("General")]
        [DefaultSettingValueAttribute("False")]
        [UserScopedSetting]
        public static bool EnableLogging
        {
            get { return (bool)ReadPropertyValue(nameof(EnableLogging)); }
            set { WritePropertyValue(nameof(EnableLogging), value); }
        }

		/// <summary>
		/// In milliseconds. VDDSLink reads it once into a static readonly field, so a changed value
		/// takes effect only in a new process.
		/// </summary>
		[SettingSection("General")]
		[DefaultSettingValue("30000")]
		public static int VDDSLinkTimeout
		{
			get { return (int)ReadPropertyValue(nameof(VDDSLinkTimeout)); }
			set { WritePropertyValue(nameof(VDDSLinkTimeout), value); }
		}
	}
}
