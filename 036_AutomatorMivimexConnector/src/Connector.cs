/*
 * Implements the host's connector interface for Mivimex. Each request method copies the selected
 * patient into a WorkerArgs and starts one of three BackgroundWorkers. Their DoWork handlers call
 * MivimexHelper and post each result, or each per-item exception, through ReportProgress. The
 * ProgressChanged and RunWorkerCompleted handlers turn those posts into the public Ready, Error,
 * Complete and Cancelled events. A metadata run records each viewset's boxes and size, which the
 * preview worker later reads to attach sub-image rectangles, so previews of viewsets carry
 * rectangles only after metadata has been fetched. Patient selection, asset loading, acquisition
 * and integration call MivimexHelper directly and synchronously.
 */
using Automator.MivimexConnector.MivimexWrapper;
using Automator.Connector;
using BitFactory.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Automator.MivimexConnector
{
	/// <summary>
	/// Bridges the host's imaging front end to the Mivimex wrapper; every wrapper call is serialized
	/// through _locker, and the three background workers each allow only one request at a time.
	/// </summary>
	public class Connector : IConnector
	{
		/// <summary>
		/// Shared by all instances and by MivimexError, so loggers are added only once even if
		/// several connectors are created.
		/// </summary>
		public static readonly CompositeLogger Logger = new CompositeLogger();

		/// <summary>
		/// Set by SelectPatient and cleared by ClearPatient. RequestAssetLoad reads it directly, so
		/// a patient must be selected first. The workers instead use the copy placed in WorkerArgs
		/// when the request started.
		/// </summary>
		private Patient _patient;

		/// <summary>
		/// Maps a viewset guid to its boxes. The metadata worker fills it and the preview worker
		/// reads it. This dictionary is also the lock for both dictionaries, and every clear or add
		/// changes both together.
		/// </summary>
		private readonly Dictionary<string, ViewsetBox[]>_viewsetBoxesDictionary = new Dictionary<string, ViewsetBox[]>();
		/// <summary>
		/// Maps a viewset guid to its overall size, parsed from ViewsetWidth and ViewsetHeight and
		/// attached to previews as ViewsetSize.
		/// </summary>
		private readonly Dictionary<string, Size> _viewsetSizesDictionary = new Dictionary<string, Size>();

		/// <summary>
		/// Computed once per instance. It decides whether acquisition dates are parsed with a time
		/// part or as a date only.
		/// </summary>
		private readonly bool _isTimeRetrievable = MivimexHelper.CheckMivimexWrapperVersion() >= new Version("1.3.9");

		private readonly object _locker = new object();

		/// <summary>
		/// Cancellation is cooperative: each DoWork handler polls CancellationPending between
		/// items, so a cancel takes effect only after the wrapper call in progress returns.
		/// </summary>
		private readonly BackgroundWorker _metadataWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
		private readonly BackgroundWorker _previewWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
		private readonly BackgroundWorker _diagnosticWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

		#region Constructor + Logging

		/// <summary>
		/// BackgroundWorker raises ProgressChanged and RunWorkerCompleted on the synchronization
		/// context captured by RunWorkerAsync. When requests come from a UI thread, the public
		/// events therefore fire on that thread.
		/// </summary>
		public Connector()
		{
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

		private void ConfigureLogging()
		{
			// Configure Logger object
			string rollingFilePath = Automator.Utility.IniSettingsUtility.UserAppDataPath;

			// Check configuration setting and initialize file logger if enabled
			if (ConnectorSettings.EnableLogging)
			{
				// The FindLogger checks keep the shared Logger from gaining duplicate loggers when
				// another connector is constructed.
				if (Logger.FindLogger("TraceLogger") == null) { Logger.AddLogger("TraceLogger", new TraceLogger()); }
				// Writes one file per day into the user app data folder. The purge below matches
				// the same Mivimex_Connector_ prefix.
				if (Logger.FindLogger("RollingFileLogger") == null) { Logger.AddLogger("RollingFileLogger", new RollingFileLogger(new RollingFileLogger.RollOverDateStrategy(System.IO.Path.Combine(rollingFilePath, "Mivimex_Connector_{timestamp:yyyy_MM_dd}.txt")))); }
			}

			// Purge any old log files, in all cases
			Logger.Application = "Mivimex Connector";
			Logger.LogInfo("Assembly load. Version: " + Assembly.GetExecutingAssembly().GetName().Version);
			Logger.LogInfo("Operating system version string: " + Environment.OSVersion.VersionString);
			try
			{
				// Age is measured from the file's creation time, and a file created 30 or more
				// days ago is deleted. Any IO failure stops the purge and is only logged, so
				// construction still succeeds.
				var oldLogFiles = System.IO.Directory.GetFiles(rollingFilePath, "Mivimex_Connector_*.txt").Where(logfilePath => (DateTime.Now - System.IO.File.GetCreationTime(logfilePath)).TotalDays >= 30);
				foreach (var logFile in oldLogFiles)
				{
					System.IO.File.Delete(logFile);
				}
			}
			catch (Exception ex)
			{
				Logger.LogError(ex);
			}
		}

		#endregion

		#region IConnector Members

		/// <summary>
		/// Fixed identifier this connector reports to the host.
		/// </summary>
		public string Guid => "1bf0d563-c5a4-4758-b296-159ed560c6e7";

		public string ShortName => "Mivimex";

		public string LongName => "Mivimex";

		public Bitmap ToolbarIcon => Properties.Resources.Logo;

		/// <summary>
		/// Builds a new array on each access.
		/// </summary>
		public AssetCategory[] AcquisitionCapabilities => new[] { AssetCategory.IntraoralXray, AssetCategory.ExtraoralXray, AssetCategory.IntraoralColor, AssetCategory.ExtraoralColor, AssetCategory.ThreeDeeModel, AssetCategory.ThreeDeeVolume, AssetCategory.Other };

		public void SetLicensingInformation(string additionalInfo)
		{
			// no op
		}

		public void SelectPatient(Patient patient)
		{
			// Reads patient.Guid, so passing null throws here; deselect with ClearPatient instead.
			Logger.LogInfo("SelectPatient. Id: " + patient.Guid);

			_patient = patient;
		}

		public void ClearPatient()
		{
			Logger.LogInfo("ClearPatient.");

			// Once the viewset maps are cleared, previews carry no rectangles until metadata is
			// fetched again.
			_patient = null;
			lock (_viewsetBoxesDictionary)
			{
				_viewsetBoxesDictionary.Clear();
				_viewsetSizesDictionary.Clear();
			}
		}

		public void RequestMetadata()
		{
			Logger.LogInfo("RequestMetadata.");

			// A second request while the worker is busy throws rather than queuing, so the caller
			// must wait for MetadataComplete or MetadataCancelled first.
			if (_metadataWorker.IsBusy)
			{
				Logger.LogWarning("Metadata worker is busy.");
				throw new Exception("Metadata request is already in progress.");
			}

			// Metadata covers every item of the patient, so no guids are passed. _patient is
			// captured now, so a later SelectPatient does not affect this run.
			_metadataWorker.RunWorkerAsync(new WorkerArgs { Patient = _patient, Guids = new string[] { } });
		}

		public void CancelMetadataRequest()
		{
			Logger.LogInfo("CancelMetadataRequest.");

			// A second cancel before the worker notices the first one throws. CancelAsync returns
			// at once, and MetadataCancelled follows only when DoWork sets e.Cancel.
			if (_metadataWorker.CancellationPending)
			{
				Logger.LogWarning("Metadata worker cancellation pending.");
				throw new Exception("Metadata cancellation is already pending.");
			}

			_metadataWorker.CancelAsync();
		}

		public event EventHandler<AssetMetadata> MetadataReady;
		public event EventHandler<Exception> MetadataError;
		public event EventHandler MetadataComplete;
		public event EventHandler MetadataCancelled;

		public void RequestPreviews(string[] guids)
		{
			Logger.LogInfo($"RequestPreviews. Length: {guids.Length}");

			if (_previewWorker.IsBusy)
			{
				Logger.LogWarning("Preview worker is busy.");
				throw new Exception("Preview request is already in progress.");
			}

			// The guids go straight to the thumbnail request. Rectangles are added only for guids
			// found in the viewset maps of the last metadata run.
			_previewWorker.RunWorkerAsync(new WorkerArgs { Patient = _patient, Guids = guids });
		}

		public void CancelPreviewsRequest()
		{
			Logger.LogInfo("CancelPreviewsRequest.");

			if (_previewWorker.CancellationPending)
			{
				Logger.LogWarning("Preview worker cancellation pending.");
				throw new Exception("Preview cancellation is already pending.");
			}

			_previewWorker.CancelAsync();
		}

		public event EventHandler<AssetPreview> PreviewReady;
		public event EventHandler<Exception> PreviewError;
		public event EventHandler PreviewsComplete;
		public event EventHandler PreviewsCancelled;

		public void RequestDiagnostics(string[] guids, bool includeAIDiagnostics)
		{
			Logger.LogInfo($"RequestDiagnostics. Length: {guids.Length}");

			if (_diagnosticWorker.IsBusy)
			{
				Logger.LogWarning("Diagnostic worker is busy.");
				throw new Exception("Diagnostic request is already in progress.");
			}

			// Each guid is later fetched as a full image, one guid at a time.
			_diagnosticWorker.RunWorkerAsync(new WorkerArgs { Patient = _patient, Guids = guids });
		}

		public void CancelDiagnosticsRequest()
		{
			Logger.LogInfo("CancelDiagnosticRequest.");

			if (_diagnosticWorker.CancellationPending)
			{
				Logger.LogWarning("Diagnostic worker cancellation pending.");
				throw new Exception("Diagnostic cancellation is already pending.");
			}

			_diagnosticWorker.CancelAsync();
		}

		public event EventHandler<AssetDiagnostic> DiagnosticReady;
		public event EventHandler<Exception> DiagnosticError;
		public event EventHandler DiagnosticsComplete;
		public event EventHandler DiagnosticsCancelled;

		public void RequestAssetLoad(string guid)
		{
			Logger.LogInfo("RequestAssetLoad. Guid: " + guid);

			lock (_locker)
			{
				// Runs on the caller's thread and waits for _locker, so it can block while a
				// worker holds the lock for a wrapper call.
				MivimexHelper.RequestOpenItem(_patient.Guid, guid);
			}
		}

		public void RequestAcquisition(AcquisitionRequest request, Patient patient)
		{
			Logger.LogInfo("RequestAcquisition. Request: " + request.AcquisitionPreset);

			lock (_locker)
			{
				// The patient is created or updated, with false as the second argument, before
				// acquisition is requested. The two calls take the lock separately, so a worker's
				// wrapper call can run between them.
				MivimexHelper.CreateUpdatePatient(patient, false);
			}
			lock (_locker)
			{
				MivimexHelper.RequestAcquisition(patient.Guid, request.AcquisitionPreset, request.AcquisitionDescription, request.Category, request.ToothNumbers);
			}
		}

		public event EventHandler<AcquisitionMetadata> AcquisitionOccurred;

		public void RequestIntegration(Patient patient)
		{
			Logger.LogInfo("RequestIntegration. Id: " + patient.Guid);

			lock (_locker)
			{
				// Same call as in RequestAcquisition but with true as its second argument, and no
				// acquisition follows.
				MivimexHelper.CreateUpdatePatient(patient, true);
			}
		}

		public UserControl GetSettingsControl()
		{
			return null;
		}

		#endregion

		#region Eventhandlers

		private void _metadataWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			var args = (WorkerArgs)e.Argument;

			lock (_viewsetBoxesDictionary)
			{
				// The maps are emptied before listing, so viewsets from an earlier patient or run
				// never reach later previews, even if this run fails or is cancelled.
				_viewsetBoxesDictionary.Clear();
				_viewsetSizesDictionary.Clear();
			}

			MivimexItemResult[] items;
			lock (_locker)
			{
				// A null patient in args throws here. The exception ends DoWork and arrives as
				// e.Error, so MetadataError and then MetadataComplete fire.
				items = MivimexHelper.RequestListItems(args.Patient.Guid);
			}
			if (items.Length == 0) { return; }

			// Retrieving in chunks of 10 items.
			var metadataResults = new List<MivimexMetadataResult>();
			// Example: 23 items give chunks starting at 0, 10 and 20 with lengths 10, 10 and 3.
			// Cancellation is checked before each chunk request.
			for (var i = 0; i < items.Length; i += 10)
			{
				var chunk = new MivimexItemResult[Math.Min(10, items.Length - i)];
				Array.Copy(items, i, chunk, 0, chunk.Length);

				if (_metadataWorker.CancellationPending) { break; }

				lock (_locker)
				{
					metadataResults.AddRange(MivimexHelper.RequestMultiMetadata(args.Patient.Guid, chunk));
				}
			}

			// A cancel during fetching drops all collected metadata, and no item is reported.
			if (_metadataWorker.CancellationPending) { e.Cancel = true; return; }

			// Create AssetMetadata
			foreach (var mivimexMetadata in metadataResults)
			{
				if (_metadataWorker.CancellationPending) { return; }

				try
				{
					// ParseExact returns an unspecified-kind value, which ToUniversalTime treats
					// as local time, so a date-only value becomes local midnight converted to UTC.
					// A string that does not match the chosen format throws and is reported for
					// this item only.
					var assetMetadata = new AssetMetadata
					{
						Guid = mivimexMetadata.Guid,
						AcquisitionDate = _isTimeRetrievable
							? DateTime.ParseExact(mivimexMetadata.AcquisitionDate, "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture).ToUniversalTime()
							: DateTime.ParseExact(mivimexMetadata.AcquisitionDate, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToUniversalTime(),
						ToothNumbers = Automator.Utility.ToothUtility.GetTeethFromString(MivimexHelper.TranslateToothNumbers(mivimexMetadata.Anatomy)),
						IsDiagnosticAvailable = true,
						DiagnosticFormat = DataFormat.Bitmap,
						IsAssetViewset = false,
						AssetGuids = null
					};

					// A viewset has no diagnostic of its own. Its metadata lists the item guids of
					// its boxes and the distinct categories of those items.
					if (mivimexMetadata.Category == "viewset")
					{
						// Locate missing image items
						for (var i = 0; i < mivimexMetadata.ViewsetBoxes.Length; i++)
						{
							// A box guid with no exact match is replaced with the case-insensitive
							// match from this run's results, so the exact comparisons below
							// succeed. If no item matches at all, First throws and the whole
							// viewset is reported as an error.
							if (!metadataResults.Any(r => r.Guid == mivimexMetadata.ViewsetBoxes[i].ItemGuid))
							{
								var foundResult = metadataResults.First(r => r.Guid.Equals(mivimexMetadata.ViewsetBoxes[i].ItemGuid, StringComparison.InvariantCultureIgnoreCase));
								mivimexMetadata.ViewsetBoxes[i].ItemGuid = foundResult.Guid;
							}
						}

						lock (_viewsetBoxesDictionary)
						{
							// Add throws if the same viewset guid appears twice in one run, and
							// that viewset is then reported as an error.
							_viewsetBoxesDictionary.Add(mivimexMetadata.Guid, mivimexMetadata.ViewsetBoxes);
							_viewsetSizesDictionary.Add(mivimexMetadata.Guid, new Size(int.Parse(mivimexMetadata.ViewsetWidth), int.Parse(mivimexMetadata.ViewsetHeight)));
						}

						assetMetadata.IsAssetViewset = true;
						assetMetadata.IsDiagnosticAvailable = false;
						assetMetadata.AssetGuids = new string[mivimexMetadata.ViewsetBoxes.Length];
						for (var i = 0; i < assetMetadata.AssetGuids.Length; i++)
						{
							assetMetadata.AssetGuids[i] = mivimexMetadata.ViewsetBoxes[i].ItemGuid;
						}

						// Categories keep first-seen order without duplicates. For example, boxes
						// whose items map to A, A and B give [A, B].
						var assetCategories = new List<AssetCategory>();
						foreach (var viewsetBox in mivimexMetadata.ViewsetBoxes)
						{
							var category = MivimexHelper.CategoryToAssetCategory(metadataResults.First(r => r.Guid == viewsetBox.ItemGuid).Category);
							if (!assetCategories.Contains(category))
							{
								assetCategories.Add(category);
							}
						}

						assetMetadata.Categories = assetCategories.ToArray();
					}
					else
					{
						assetMetadata.Categories = new[] { MivimexHelper.CategoryToAssetCategory(mivimexMetadata.Category) };
					}

					// The percentage is unused. UserState carries either metadata or an exception,
					// and ProgressChanged tells them apart by type.
					_metadataWorker.ReportProgress(0, assetMetadata);
				}
				catch (Exception ex)
				{
					// Per-item failures are posted as progress and the loop goes on, so one bad
					// item does not end the run.
					Logger.LogError("Error retrieving metadata asset: " + mivimexMetadata.Guid);
					_metadataWorker.ReportProgress(0, ex);
				}

				if (_metadataWorker.CancellationPending) { e.Cancel = true; }
			}
		}

		private void _metadataWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (e.UserState is Exception error)
			{
				Logger.LogError(error);
				MetadataError?.Invoke(this, error);
			}
			else
			{
				Logger.LogInfo("MetadataReady.");
				MetadataReady?.Invoke(this, (AssetMetadata)e.UserState);
			}
		}

		private void _metadataWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// An exception that escapes DoWork lands here. Cancelled or Complete still fires
			// afterwards, so listeners always receive exactly one final event.
			if (e.Error != null)
			{
				Logger.LogError(e.Error);
				MetadataError?.Invoke(this, e.Error);
			}

			if (e.Cancelled)
			{
				Logger.LogInfo("MetadataCancelled.");
				MetadataCancelled?.Invoke(this, EventArgs.Empty);
			}
			else
			{
				Logger.LogInfo("MetadataComplete.");
				MetadataComplete?.Invoke(this, EventArgs.Empty);
			}
		}

		private void _previewWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			var args = (WorkerArgs)e.Argument;

			MivimexImageResult[] imageResults;
			lock (_locker)
			{
				// All thumbnails are requested in one wrapper call. Each result names a file that
				// is read and then deleted below.
				imageResults = MivimexHelper.RequestThumbnails(args.Patient.Guid, args.Guids);
			}

			foreach (var item in imageResults)
			{
				if (_previewWorker.CancellationPending) { break; }

				try
				{
					var previewResult = new AssetPreview { Guid = item.Guid };

					// Check if this is a viewset and set the subitem rects
					lock (_viewsetBoxesDictionary)
					{
						// Box coordinates become Rectangles in box order, which matches the
						// AssetGuids order in that viewset's metadata.
						if (_viewsetBoxesDictionary.ContainsKey(item.Guid))
						{
							var boxes = _viewsetBoxesDictionary[item.Guid];
							previewResult.AssetRects = new Rectangle[boxes.Length];
							for (var i = 0; i < previewResult.AssetRects.Length; i++)
							{
								previewResult.AssetRects[i] = new Rectangle(boxes[i].X, boxes[i].Y, boxes[i].Width, boxes[i].Height);
							}
							previewResult.ViewsetSize = _viewsetSizesDictionary[item.Guid];
						}
						else
						{
							previewResult.AssetRects = null;
						}
					}

					string itemPath;
					lock (_locker)
					{
						itemPath = item.Path;
					}

					previewResult.PreviewImage = Automator.Utility.BitmapUtility.LoadBitmapFromFile(itemPath);

					_previewWorker.ReportProgress(0, previewResult);

					// The file is deleted after the preview is posted. If the delete fails, an
					// error for the same guid is posted after its preview.
					System.IO.File.Delete(itemPath);
				}
				catch (Exception ex)
				{
					Logger.LogError("Error retrieving preview: " + item.Guid);
					_previewWorker.ReportProgress(0, ex);
				}
			}

			// A cancel is reported even if it arrived after the last item was handled.
			if (_previewWorker.CancellationPending) { e.Cancel = true; }
		}

		private void _previewWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (e.UserState is Exception error)
			{
				Logger.LogError(error);
				PreviewError?.Invoke(this, error);
			}
			else
			{
				Logger.LogInfo("PreviewReady.");
				PreviewReady?.Invoke(this, (AssetPreview)e.UserState);
			}
		}

		private void _previewWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				Logger.LogError(e.Error);
				PreviewError?.Invoke(this, e.Error);
			}

			if (e.Cancelled)
			{
				Logger.LogInfo("PreviewsCancelled.");
				PreviewsCancelled?.Invoke(this, EventArgs.Empty);
			}
			else
			{
				Logger.LogInfo("PreviewsComplete.");
				PreviewsComplete?.Invoke(this, EventArgs.Empty);
			}
		}

		private void _diagnosticWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			var args = (WorkerArgs)e.Argument;

			// An empty guid array produces only DiagnosticsComplete.
			foreach (var guid in args.Guids)
			{
				if (_diagnosticWorker.CancellationPending) { break; }

				try
				{
					string filePath;
					lock (_locker)
					{
						// Holds _locker for each full-image request, so the other workers' wrapper
						// calls can run only between guids.
						filePath = MivimexHelper.RequestImage(args.Patient.Guid, guid);
					}
					var diagnosticResult = new AssetDiagnostic
					{
						Guid = guid,
						DiagnosticImage = Automator.Utility.BitmapUtility.LoadBitmapFromFile(filePath)
					};

					_diagnosticWorker.ReportProgress(0, diagnosticResult);

					// Same order as for previews: load, post, then delete, so a failed delete
					// posts an error after the ready event.
					System.IO.File.Delete(filePath);
				}
				catch (Exception ex)
				{
					Logger.LogError("Error retrieving diagnostic: " + guid);
					_diagnosticWorker.ReportProgress(0, ex);
				}
			}

			if (_diagnosticWorker.CancellationPending) { e.Cancel = true; }
		}

		private void _diagnosticWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (e.UserState is Exception error)
			{
				Logger.LogError(error);
				DiagnosticError?.Invoke(this, error);
			}
			else
			{
				Logger.LogInfo("DiagnosticReady");
				DiagnosticReady?.Invoke(this, (AssetDiagnostic)e.UserState);
			}
		}

		private void _diagnosticWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				Logger.LogError(e.Error);
				DiagnosticError?.Invoke(this, e.Error);
			}

			if (e.Cancelled)
			{
				Logger.LogInfo("DiagnosticsCancelled.");
				DiagnosticsCancelled?.Invoke(this, EventArgs.Empty);
			}
			else
			{
				Logger.LogInfo("DiagnosticsComplete.");
				DiagnosticsComplete?.Invoke(this, EventArgs.Empty);
			}
		}

		#endregion

		/// <summary>
		/// Copy passed to RunWorkerAsync, so DoWork sees the patient and guids as they were when
		/// the request was made.
		/// </summary>
		private class WorkerArgs
		{
			public Patient Patient;
			public string[] Guids;
		}
	}
}
