/*
 * Connects the host's IConnector interface to Romexis through the PmbWrapper bridge, covering
 * patient selection, image capture, opening images and reading image data. Three BackgroundWorkers
 * run the metadata, preview and diagnostic requests off the caller's thread. Each worker sends
 * every finished item or per-item exception through ReportProgress, and its ProgressChanged
 * handler turns that into a Ready or Error event. Its RunWorkerCompleted handler then raises
 * Complete or Cancelled. Every PmbWrapper call runs inside a lock on _locker, so the workers and
 * the request methods never call the bridge at the same time; the same lock guards the two lookup
 * dictionaries. The metadata pass fills those dictionaries, and diagnostics and viewset loading
 * depend on them, so metadata has to run for the current patient first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Automator.Connector;
using Automator.RomexisConnector.PmBridge;
using Automator.Utility;
using BitFactory.Logging;

using Logger = BitFactory.Logging.Logger;

namespace Automator.RomexisConnector
{
    public class Connector : IConnector
    {
        /// <summary>
        /// Image type value that the metadata pass skips, exactly as it skips OPEN_IMAGE entries.
        /// </summary>
        private const int DxImageTypeNotAnImage = 12;

        /// <summary>
        /// Patient stored by SelectPatient and cleared by ClearPatient; each worker reads this
        /// field when it starts Romexis, not the copy placed in WorkerArgs.
        /// </summary>
        private Patient _patient;
        /// <summary>
        /// Count returned by the most recent StartRomexisAndSelectPatient call; the metadata pass
        /// inquires image indexes 0 through _imageCount - 1.
        /// </summary>
        private short _imageCount;
        private readonly object _locker = new object();
        /// <summary>
        /// Maps a viewset guid such as "V42" to the id string of that study's first non-zero image.
        /// The metadata pass fills it, and RequestAssetLoad reads it so that opening a viewset
        /// opens its first image.
        /// </summary>
        private readonly Dictionary<string, string> _viewsetFirstImageDictionary = new Dictionary<string, string>();
        /// <summary>
        /// Maps an image id to its Romexis image type; the metadata pass fills it. Diagnostics use
        /// it to choose between STL and bitmap output, and viewset metadata uses it for categories.
        /// If a key is missing, the lookup throws KeyNotFoundException, which is reported as an
        /// error for that item.
        /// </summary>
        private readonly Dictionary<int, int> _imageTypeDictionary = new Dictionary<int, int>();

        /// <summary>
        /// Progress reporting carries each result or exception back to the starting thread, and
        /// cancellation lets the Cancel methods stop a loop between items.
        /// </summary>
        private readonly BackgroundWorker _metadataWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        private readonly BackgroundWorker _previewWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
        private readonly BackgroundWorker _diagnosticWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

        /// <summary>
        /// Static, so every Connector instance shares it; ConfigureLogging checks FindLogger before
        /// adding sinks, so building a second instance does not add duplicate trace or file
        /// loggers.
        /// </summary>
        public static readonly CompositeLogger Logger = new CompositeLogger();

        /// <summary>
        /// Wires each worker to its own DoWork, ProgressChanged and RunWorkerCompleted handlers
        /// once, so results from one request type never raise events of another.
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

        /// <summary>
        /// Adds the trace and rolling file sinks only when logging is enabled in settings, but
        /// always sets the application name and logs version details. It then deletes log files in
        /// the app data folder whose creation time is at least 30 days old; a failure there is
        /// logged and does not stop construction.
        /// </summary>
        private void ConfigureLogging()
        {
            string appDataPath = IniSettingsUtility.UserAppDataPath;
            if (ConnectorSettings.EnableLogging) // enable or disable logging based on settings control
            {
                if (Logger.FindLogger("TraceLogger") == null)
                {
                    Logger.AddLogger("TraceLogger", new TraceLogger());
                }

                if (Logger.FindLogger("RollingFileLogger") == null)
                {
                    // The file name carries a yyyy_MM_dd timestamp, so a new file starts each day;
                    // the name matches the "Romexis_Connector_*.txt" pattern used by the cleanup
                    // below.
                    Logger.AddLogger("RollingFileLogger",
                        new RollingFileLogger(new RollingFileLogger.RollOverDateStrategy(Path.Combine(appDataPath, "Romexis_Connector_{timestamp:yyyy_MM_dd}.txt"))));
                }
            }

            Logger.Application = "Romexis Connector";
            Logger.LogInfo("Assembly load. Version: " + Assembly.GetExecutingAssembly().GetName().Version);
            Logger.LogInfo("Operating system version string: " + Environment.OSVersion.VersionString);

            // delete outdated log files (over 30 days)
            try
            {
                // Uses creation time, not last write time: a file created 31 days ago gives
                // TotalDays 31, which is at least 30, so it is deleted even if it was written to
                // recently.
                foreach (string logfilePath in Directory.GetFiles(appDataPath, "Romexis_Connector_*.txt").Where(logfilePath => (DateTime.Now - File.GetCreationTime(logfilePath)).TotalDays >= 30))
                {
                    File.Delete(logfilePath);
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e);
            }
        }

        #region API Calls

        #region Properties

        /// <summary>
        /// Fixed identity strings and icon the host uses to tell this connector apart from others.
        /// </summary>
        public string Guid => "d5eddc6b-6a1f-4b33-ba1b-15c154de2ce1";
        public string ShortName => "Romexis";
        public string LongName => "Planmeca Romexis";
        public Bitmap ToolbarIcon => Properties.Resources.Romexis;

        /// <summary>
        /// Builds a new array on each get, so a caller that changes the returned array does not
        /// affect later calls.
        /// </summary>
        public AssetCategory[] AcquisitionCapabilities
        {
            get
            {
                return new[]
                {
                    AssetCategory.Photo,
                    AssetCategory.Panorex,
                    AssetCategory.Radiograph,
                    AssetCategory.IntraoralXray,
                    AssetCategory.ThreeDeeVolume,
                    AssetCategory.ThreeDeeModel,
                };
            }
        }

        #endregion

        #region Methods

        public void SetLicensingInformation(string additionalInfo)
        {
            // no action taken here
        }

        /// <summary>
        /// Only stores the patient; Romexis is not contacted until a request method or worker
        /// starts it. A null patient throws at patient.Guid before the field is set.
        /// </summary>
        public void SelectPatient(Patient patient)
        {
            Logger.LogInfo("SelectPatient. Id: " + patient.Guid);
            _patient = patient;
        }

        /// <summary>
        /// Resets the stored patient, the image count and both lookup dictionaries, waits 100 ms,
        /// then deselects the patient in Romexis under the bridge lock. Running workers are not
        /// cancelled here.
        /// </summary>
        public void ClearPatient()
        {
            Logger.LogInfo("ClearPatient.");
            _patient = null;
            _imageCount = 0;

            lock (_locker)
            {
                _viewsetFirstImageDictionary.Clear();
                _imageTypeDictionary.Clear();
            }

            Thread.Sleep(100);
            lock (_locker)
            {
                PmbWrapper.DxDeselectPatient();
            }
        }

        /// <summary>
        /// Throws instead of queueing when a metadata pass is still running. The empty guid array
        /// only fills WorkerArgs, because the metadata worker always reads every image of _patient.
        /// </summary>
        public void RequestMetadata()
        {
            Logger.LogInfo("RequestMetadata.");
            if (_metadataWorker.IsBusy)
            {
                Logger.LogWarning("Metadata worker is busy.");
                throw new Exception("Metadata request is already in progress.");
            }

            _metadataWorker.RunWorkerAsync(new WorkerArgs { Patient = _patient, Guids = new string[0] });
        }

        public event EventHandler<AssetMetadata> MetadataReady;
        public event EventHandler<Exception> MetadataError;
        public event EventHandler MetadataComplete;
        public event EventHandler MetadataCancelled;

        /// <summary>
        /// CancelAsync only sets CancellationPending. The worker checks that flag between items, so
        /// the bridge call in progress finishes first, and the run ends through MetadataCancelled.
        /// A second call while the flag is still set throws.
        /// </summary>
        public void CancelMetadataRequest()
        {
            Logger.LogInfo("CancelMetadataRequest.");
            if (_metadataWorker.CancellationPending)
            {
                Logger.LogWarning("Metadata worker cancellation pending.");
                throw new Exception("Metadata cancellation is already pending.");
            }

            _metadataWorker.CancelAsync();
        }

        /// <summary>
        /// guids.Length is read before the busy check, so a null array throws
        /// NullReferenceException. Each guid is either a numeric image id or a "V"-prefixed study
        /// id, as produced by the metadata pass.
        /// </summary>
        public void RequestPreviews(string[] guids)
        {
            Logger.LogInfo($"RequestPreviews. Length: {guids.Length}");
            if (_previewWorker.IsBusy)
            {
                Logger.LogWarning("Preview worker is busy.");
                throw new Exception("Preview request is already in progress.");
            }

            _previewWorker.RunWorkerAsync(
                new WorkerArgs
                {
                    Patient = _patient,
                    Guids = guids
                }
            );
        }

        public event EventHandler<AssetPreview> PreviewReady;
        public event EventHandler<Exception> PreviewError;
        public event EventHandler PreviewsComplete;
        public event EventHandler PreviewsCancelled;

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

        /// <summary>
        /// Only the guids reach the worker; the diagnostic worker handles "V"-prefixed viewset ids
        /// as parse failures and reports an error for each.
        /// </summary>
        public void RequestDiagnostics(string[] guids, bool includeAIDiagnostics)
        {
            Logger.LogInfo($"RequestDiagnostics. Length: {guids.Length}");
            if (_diagnosticWorker.IsBusy)
            {
                Logger.LogWarning("Diagnostic worker is busy.");
                throw new Exception("Diagnostic request is already in progress.");
            }

            _diagnosticWorker.RunWorkerAsync(
                new WorkerArgs
                {
                    Patient = _patient,
                    Guids = guids,
                }
            );
        }

        public event EventHandler<AssetDiagnostic> DiagnosticReady;
        public event EventHandler<Exception> DiagnosticError;
        public event EventHandler DiagnosticsComplete;
        public event EventHandler DiagnosticsCancelled;

        /// <summary>
        /// Same contract as CancelMetadataRequest: it throws if a cancellation is already pending,
        /// and otherwise the loop stops before its next guid.
        /// </summary>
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

        /// <summary>
        /// A viewset guid is first replaced by its first image's id; for example, "V42" mapped to
        /// "1007" opens image 1007. Romexis is then started with the patient in dual layout and the
        /// image is opened. A "V" guid with no entry, for instance before any metadata pass,
        /// reaches int.Parse unchanged and throws FormatException.
        /// </summary>
        public void RequestAssetLoad(string guid)
        {
            Logger.LogInfo("RequestAssetLoad. Guid: " + guid);

            lock (_locker)
            {
                if (_viewsetFirstImageDictionary.ContainsKey(guid))
                {
                    guid = _viewsetFirstImageDictionary[guid];
                }
            }

            // Start, layout and open run under one lock hold, so no worker bridge call can slip
            // between selecting the patient and opening the image.
            lock (_locker)
            {
                _imageCount = PmbWrapper.StartRomexisAndSelectPatient(_patient, true, false);

                short retVal = PmbWrapper.DxSetWindowPlacement((uint) WindowLayout.Dual);
                PmbError.CheckPmBridgeReturn("DxSetWindowPlacement", retVal);

                retVal = PmbWrapper.DxOpenImage(-1, int.Parse(guid));
                PmbError.CheckPmBridgeReturn("DxOpenImage", retVal);
            }
        }

        /// <summary>
        /// Maps the requested category, plus for Panorex a substring of the preset name, to a
        /// numeric Romexis image type, then prepares Romexis for that patient. Scanned 3D models
        /// only switch the Romexis module; every other type starts a capture in the background. An
        /// unmapped category throws before Romexis is touched.
        /// </summary>
        public void RequestAcquisition(AcquisitionRequest request, Patient patient)
        {
            Logger.LogInfo("RequestAcquisition. Request: " + request.AcquisitionPreset);

            uint nImageType;
            switch (request.Category) // map category to romexis image type
            {
                case AssetCategory.Panorex:
                {
                    // Checked in order, so a preset containing both "Panoramic" and
                    // "Cephalometric" gives 0; a preset containing neither, such as "Scout", gives
                    // 4.
                    if (request.AcquisitionPreset.Contains("Panoramic"))
                    {
                        nImageType = 0;
                    }
                    else if (request.AcquisitionPreset.Contains("Cephalometric"))
                    {
                        nImageType = 1;
                    }
                    else
                    {
                        nImageType = 4;
                    }

                    break;
                }
                case AssetCategory.Radiograph:
                case AssetCategory.IntraoralXray:
                {
                    nImageType = 3;
                    break;
                }
                case AssetCategory.Photo:
                {
                    nImageType = 2;
                    break;
                }
                case AssetCategory.ThreeDeeVolume:
                {
                    nImageType = 11;
                    break;
                }
                case AssetCategory.ThreeDeeModel:
                {
                    nImageType = 7;
                    break;
                }
                default:
                {
                    throw new Exception($"Unsupported acquisition type received in RequestAcquisition. Category: {request.Category}");
                }
            }

            Logger.LogInfo($"Determined imageType: {nImageType}.");

            lock (_locker)
            {
                _imageCount = PmbWrapper.StartRomexisAndSelectPatient(patient, true, true);

                var retVal = PmbWrapper.DxSetWindowPlacement((uint) WindowLayout.Dual);
                PmbError.CheckPmBridgeReturn("DxSetWindowPlacement", retVal);

                // Scanned 3D models are not captured through DxCaptureImage; Romexis is switched
                // to its scanned models module, and capture is left to that module.
                if (nImageType == (uint) DX_IMAGE_TYPE.SCANNED_3D_MODEL)
                {
                    retVal = PmbWrapper.DxSelectRmxModule(DX_WINDOW_PLACEMENT._SCANNED_MODELS_APP);
                    PmbError.CheckPmBridgeReturn("DxSelectRmxModule", retVal);
                }
            }

            if (nImageType != (uint) DX_IMAGE_TYPE.SCANNED_3D_MODEL)
            {
                // The task is not awaited, so this method returns before capture finishes, and an
                // exception from CheckPmBridgeReturn stays inside the task instead of reaching the
                // caller. The task takes _locker itself, so it waits for any worker bridge call in
                // progress.
                Task.Run(() =>
                {
                    lock (_locker)
                    {
                        short retVal = PmbWrapper.DxCaptureImage(nImageType);
                        // Because a user-cancelled capture returns 1, closing the capture dialog
                        // ends quietly instead of raising a bridge error.
                        if (retVal != 1) // DX_PMBRIDGE_USER_CANCELED
                        {
                            PmbError.CheckPmBridgeReturn("DxCaptureImage", retVal);
                        }
                    }
                });
            }
        }

        public event EventHandler<AcquisitionMetadata> AcquisitionOccurred;

        /// <summary>
        /// Starts Romexis for the patient and sets the dual window layout without opening or
        /// capturing an image; the returned count replaces _imageCount.
        /// </summary>
        public void RequestIntegration(Patient patient)
        {
            Logger.LogInfo("RequestIntegration. Id: " + patient.Guid);
            lock (_locker)
            {
                _imageCount = PmbWrapper.StartRomexisAndSelectPatient(patient, true, true);

                var retVal = PmbWrapper.DxSetWindowPlacement((uint) WindowLayout.Dual);
                PmbError.CheckPmBridgeReturn("DxSetWindowPlacement", retVal);
            }
        }

        /// <summary>
        /// Returns a new control on each call, so each settings view gets its own instance.
        /// </summary>
        public UserControl GetSettingsControl()
        {
            return new SettingsControl();
        }

        #endregion

        #endregion

        #region Metadata Extractor

        /// <summary>
        /// Runs in two phases. First it inquires every image index, skips non-images and reports
        /// one AssetMetadata per image, while recording id-to-index and id-to-type maps. Then, if
        /// the bridge supports viewsets, it reports one metadata item per study that has images,
        /// built from those maps. Exceptions inside the per-item try blocks are reported and the
        /// loop goes on. An exception outside them, such as in start-up or the study count, ends
        /// the worker, and RunWorkerCompleted receives it as e.Error.
        /// </summary>
        private void _metadataWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            lock(_locker)
            {
                _imageCount = PmbWrapper.StartRomexisAndSelectPatient(_patient, false, false);
            }

            lock (_locker)
            {
                _viewsetFirstImageDictionary.Clear();
            }

            // Maps image id to its inquiry index. Phase two needs it because DxInquireImage takes
            // an index, not an id. Add throws on a duplicate id; the catch below reports it, and
            // that image is not reported.
            Dictionary<int, short> allImagesDictionary = new Dictionary<int, short>();
            lock (_locker)
            {
                _imageTypeDictionary.Clear();
            }

            for (short index = 0; index < _imageCount; index++)
            {
                if (_metadataWorker.CancellationPending)
                {
                    break;
                }

                try
                {
                    // Initialise new variables and collections to hold returned image data
                    int[] desiredObjs = new int[20];
                    // Sized for the 20 values and 33 tooth flags the bridge writes. Of the values,
                    // index 1 holds the type, 4 the date, 5 the time and 10 the image id; tooth
                    // flags start at index 1.
                    short[] toothMask = new short[33];
                    short retVal;
                    lock (_locker)
                    {
                        // Passes the first element of each array by reference so the bridge can
                        // fill the whole buffer in place.
                        retVal = PmbWrapper.DxInquireImage(index, ref desiredObjs[0], ref toothMask[0]);
                        PmbError.CheckPmBridgeReturn("DxInquireImage", retVal);
                    }

                    if (desiredObjs[1] == (int) DX_IMAGE_TYPE.OPEN_IMAGE || desiredObjs[1] == DxImageTypeNotAnImage) // this is not an image
                    {
                        continue;
                    }
                    // create the reference lists
                    allImagesDictionary.Add(desiredObjs[10], index);
                    lock (_locker)
                    {
                        _imageTypeDictionary.Add(desiredObjs[10], desiredObjs[1]);
                    }


                    AssetMetadata imageMetadata = new AssetMetadata
                    {
                        IsAssetViewset = false,
                        AssetGuids = null,
                        Guid = desiredObjs[10].ToString(CultureInfo.InvariantCulture),
                        Categories = new[] {DxImageTypeToCategory(desiredObjs[1])},
                        AcquisitionDate = DxImageDateTimeToDateTime(desiredObjs[4], desiredObjs[5]),
                        ToothNumbers = DxToothMaskToToothNumbers(toothMask)
                    };
                    // Scanned 3D models produce no diagnostic data; every other category can be
                    // fetched by the diagnostic worker.
                    imageMetadata.IsDiagnosticAvailable = imageMetadata.Categories[0] != AssetCategory.ThreeDeeModel;

                    switch (imageMetadata.Categories[0])
                    {
                        case AssetCategory.ThreeDeeVolume:
                            // Within ThreeDeeVolume, only INOVIEW_RESTORATION images are read back
                            // as STL bytes; the diagnostic worker makes the same test when it
                            // picks the file extension.
                            imageMetadata.DiagnosticFormat = desiredObjs[1] == (int)DX_IMAGE_TYPE.INOVIEW_RESTORATION ? DataFormat.Stl : DataFormat.Bitmap;
                            break;
                        case AssetCategory.ThreeDeeModel:
                            imageMetadata.DiagnosticFormat = DataFormat.None;
                            break;
                        default:
                            imageMetadata.DiagnosticFormat = DataFormat.Bitmap;
                            break;
                    }

                    // The percentage is always 0 and is not read; the metadata object in UserState
                    // is what the ProgressChanged handler forwards.
                    _metadataWorker.ReportProgress(0, imageMetadata);
                }
                catch (Exception ex)
                {
                    _metadataWorker.ReportProgress(0, ex);
                }
            }

            // Cancellation during phase one skips viewset recognition entirely, and e.Cancel makes
            // completion raise MetadataCancelled instead of MetadataComplete.
            if (_metadataWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            // EXAM RECOGNTION
            if (_imageCount == 0 || !PmbWrapper.HasViewsetFunctionality) // no viewset available
            {
                // Returning without setting e.Cancel ends the run normally, so MetadataComplete
                // fires after only the single images.
                return;
            }

            // get viewsets
            short numberOfStudies = 0;
            lock (_locker)
            {
                short retVal = PmbWrapper.DxGetNumberOfStudies(ref numberOfStudies);
                PmbError.CheckPmBridgeReturn("DxGetNumberOfStudies", retVal);
            }

            // A study count of zero or less ends the run normally with no viewsets reported.
            if (numberOfStudies <= 0)
            {
                return;
            }

            // The array is sized from the count just read and passed with that count, so the
            // bridge writes at most numberOfStudies ids.
            int[] studyIds = new int[numberOfStudies];
            lock (_locker)
            {
                short retVal = PmbWrapper.DxGetStudies(studyIds, numberOfStudies);
                PmbError.CheckPmBridgeReturn("DxGetStudies", retVal);
            }

            // handle each viewset
            foreach (int studyId in studyIds)
            {

                if (_metadataWorker.CancellationPending)
                {
                    break;
                }

                try
                {
                    // get length of objects
                    short numberOfImagesInStudy = 0;
                    lock (_locker)
                    {
                        short retVal = PmbWrapper.DxGetNumberOfImagesInStudy(studyId, ref numberOfImagesInStudy);
                        PmbError.CheckPmBridgeReturn("DxGetNumberOfImagesInStudy", retVal);
                    }

                    // Both arrays are sized from the study's slot count; slots with no image come
                    // back as id 0 and are filtered out below.
                    int[] imageIds = new int[numberOfImagesInStudy];
                    PmbRectStruct[] imageRects = new PmbRectStruct[numberOfImagesInStudy];
                    List<int> imageIdsNonEmpty = new List<int>();
                    int[] imageTypes = new int[20];
                    short[] toothMask = new short[33];

                    // get viewset object IDS and rects
                    lock (_locker)
                    {
                        short retVal = PmbWrapper.DxGetStudyInfo(studyId, imageIds, imageRects);
                        PmbError.CheckPmBridgeReturn("DxGetStudyInfo", retVal);
                    }

                    // filter out zeros
                    imageIdsNonEmpty.AddRange(imageIds.Where(i => i != 0));

                    if (imageIdsNonEmpty.Count == 0)
                    {
                        Logger.LogWarning("No images in study. Skipping study.");
                        continue;  // skipping entire study
                    }

                    // get first image in viewset metadata
                    lock (_locker)
                    {
                        // Looks up the first image's inquiry index from phase one to read its date
                        // and time. If that image was skipped or failed in phase one, the lookup
                        // throws, and the whole viewset is reported as an error.
                        short retVal = PmbWrapper.DxInquireImage(allImagesDictionary[imageIdsNonEmpty[0]], ref imageTypes[0], ref toothMask[0]);
                        PmbError.CheckPmBridgeReturn("DxInquireImage", retVal);
                    }

                    string[] assetGuids = new string[imageIdsNonEmpty.Count];
                    List<AssetCategory> categories = new List<AssetCategory>();

                    // Builds the member guid list in slot order and a category list without
                    // duplicates, in first-seen order. For example, members of types Photo,
                    // Radiograph and Photo give categories [Photo, Radiograph].
                    for (int i = 0; i < imageIdsNonEmpty.Count; i++)
                    {
                        assetGuids[i] = imageIdsNonEmpty[i].ToString(CultureInfo.InvariantCulture);
                        int imageType;
                        lock (_locker)
                        {
                            imageType = _imageTypeDictionary[imageIdsNonEmpty[i]];
                        }
                        AssetCategory category = DxImageTypeToCategory(imageType);
                        if (!categories.Contains(category))
                        {
                            categories.Add(category);
                        }
                    }

                    // Char plus string concatenation gives ids like "V42". The preview worker uses
                    // the 'V' prefix to tell viewsets from images. The viewset's date is that of
                    // its first member image.
                    AssetMetadata viewsetMetadata = new AssetMetadata
                    {
                        Guid = 'V' + studyId.ToString(),
                        Categories = categories.ToArray(),
                        IsAssetViewset = true,
                        IsDiagnosticAvailable = false,
                        AcquisitionDate = DxImageDateTimeToDateTime(imageTypes[4], imageTypes[5]),
                        ToothNumbers = new int[0],
                        AssetGuids = assetGuids
                    };

                    lock (_locker)
                    {
                        // Add throws if the same study id appears twice in one pass; the catch
                        // reports it, and the viewset is not reported.
                        _viewsetFirstImageDictionary.Add(viewsetMetadata.Guid, imageIdsNonEmpty[0].ToString(CultureInfo.InvariantCulture));
                    }

                    _metadataWorker.ReportProgress(0, viewsetMetadata);

                }
                catch (Exception ex)
                {
                    _metadataWorker.ReportProgress(0, ex);
                }
            }

            // metadata collection complete ...
            if (_metadataWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// UserState is either an Exception from a per-item catch or an AssetMetadata. Errors
        /// become MetadataError and the run continues; anything else is cast and forwarded as
        /// MetadataReady.
        /// </summary>
        private void _metadataWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is Exception exception) // abnormal termination with error
            {
                Logger.LogError(exception);
                MetadataError?.Invoke(this, exception);
                return;
            }

            Logger.LogInfo("MetadataReady.");
            MetadataReady?.Invoke(this, (AssetMetadata)e.UserState);
        }

        /// <summary>
        /// An exception that ended DoWork raises MetadataError. The handler then raises either
        /// MetadataCancelled or MetadataComplete, so an error is still followed by MetadataComplete
        /// unless the run was cancelled.
        /// </summary>
        private void _metadataWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null) // abnormal termination with error
            {
                Logger.LogError(e.Error);
                MetadataError?.Invoke(this, e.Error);
            }

            if (e.Cancelled)
            {
                Logger.LogInfo("MetadataCancelled.");
                MetadataCancelled?.Invoke(this, EventArgs.Empty);
                return;
            }

            Logger.LogInfo("MetadataComplete.");
            MetadataComplete?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Preview Generator

        /// <summary>
        /// For each guid, a "V"-prefixed id becomes a composite thumbnail with the member
        /// rectangles, and any other id becomes Romexis' medium overview bitmap read back through a
        /// temp file. A failure for one guid is reported, and the next guid is still processed.
        /// </summary>
        private void _previewWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            WorkerArgs workerArgs = (WorkerArgs)e.Argument;

            lock (_locker)
            {
                _imageCount = PmbWrapper.StartRomexisAndSelectPatient(_patient, true, false);
            }

            foreach (string guid in workerArgs.Guids)
            {
                if (_previewWorker.CancellationPending)
                {
                    break;
                }

                try
                {
                    // initialise the AssetPreview
                    AssetPreview preview = new AssetPreview
                    {
                        Guid = guid,
                        AssetRects = null
                    };

                    // handle viewsets slightly differently
                    if (guid[0] == 'V')
                    {
                        // TrimStart removes every leading 'V', so "V42" gives 42; a guid with no
                        // digits after the prefix throws FormatException and is reported.
                        int viewsetId = int.Parse(guid.TrimStart('V'));

                        // get length of objects
                        short numberOfImagesInStudy = 0;
                        lock (_locker)
                        {
                            short retVal = PmbWrapper.DxGetNumberOfImagesInStudy(viewsetId, ref numberOfImagesInStudy);
                            PmbError.CheckPmBridgeReturn("DxGetNumberOfImagesInStudy", retVal);
                        }

                        int[] imageIds = new int[numberOfImagesInStudy];
                        PmbRectStruct[] imageRects = new PmbRectStruct[numberOfImagesInStudy];

                        // get viewset object IDS and rects
                        lock (_locker)
                        {
                            short retVal = PmbWrapper.DxGetStudyInfo(viewsetId, imageIds, imageRects);
                            PmbError.CheckPmBridgeReturn("DxGetStudyInfo", retVal);
                        }

                        // get equivalent rects
                        List<Rectangle> assetRect = new List<Rectangle>();

                        // Keeps only slots with a non-zero id, the same filter the metadata pass
                        // used for the viewset's AssetGuids.
                        for (int i = 0; i < imageRects.Length; i++)
                        {
                            if (imageIds[i] != 0)
                            {
                                assetRect.Add(new Rectangle(imageRects[i].x, imageRects[i].y, imageRects[i].w, imageRects[i].h));
                            }
                        }

                        preview.AssetRects = assetRect.ToArray();
                        // Member rectangles are in a 1920x1080 layout space, while the thumbnail
                        // is drawn at half that size. For example, a rect at x 960 with width 960
                        // lands at x 480 with width 480.
                        preview.ViewsetSize = new Size(1920, 1080);
                        preview.PreviewImage = GenerateViewsetThumbnail(imageRects, imageIds);
                        if (preview.PreviewImage == null)
                        {
                            Logger.LogInfo($"Could not create exam thumbnail for viewset id:{viewsetId}");
                            continue;
                        }
                        _previewWorker.ReportProgress(0, preview);
                        
                    }
                    else // we need to construct a preview
                    {
                        // The bridge writes the overview to this path, given as ASCII bytes; the
                        // file is loaded into a Bitmap and then deleted before the preview is
                        // reported.
                        string tempPath = Path.Combine(Path.GetTempPath(), guid + "_Preview.bmp");
                        short retVal;

                        lock (_locker)
                        {
                            retVal = PmbWrapper.DxGetOverviewImageByID(int.Parse(guid), (int)DX_IMAGE_VIEW_SIZE.MEDIUM_IMAGE, System.Text.Encoding.ASCII.GetBytes(tempPath));
                            PmbError.CheckPmBridgeReturn("DxGetOverviewImageByID", retVal);
                        }

                        preview.PreviewImage = BitmapUtility.LoadBitmapFromFile(tempPath);

                        File.Delete(tempPath);
                        _previewWorker.ReportProgress(0, preview);
                    }

                }
                catch (Exception ex)
                {
                    _previewWorker.ReportProgress(0, ex);
                }
            }

            if (_previewWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        private void _previewWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is Exception exception) // abnormal termination with error
            {
                Logger.LogError(exception);
                PreviewError?.Invoke(this, exception);
                return;
            }

            Logger.LogInfo("PreviewReady.");
            PreviewReady?.Invoke(this, (AssetPreview)e.UserState);
        }

        private void _previewWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null) // abnormal termination with error
            {
                Logger.LogError(e.Error);
                PreviewError?.Invoke(this, e.Error);
            }

            if (e.Cancelled)
            {
                Logger.LogInfo("PreviewsCancelled.");
                PreviewsCancelled?.Invoke(this, EventArgs.Empty);
                return;
            }

            Logger.LogInfo("PreviewsComplete.");
            PreviewsComplete?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Diagnostic Generator

        /// <summary>
        /// For each image id, it looks up the type recorded by the metadata pass, has Romexis write
        /// the full-size image to a temp file, and reads it back. STL restorations are read as raw
        /// bytes, and everything else as a Bitmap. Ids not seen in the last metadata pass,
        /// including viewset ids, fail and are reported as errors one by one.
        /// </summary>
        private void _diagnosticWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            WorkerArgs workerArgs = (WorkerArgs)e.Argument;

            lock (_locker)
            {
                _imageCount = PmbWrapper.StartRomexisAndSelectPatient(_patient, true, false);
            }
            
            foreach (string guid in workerArgs.Guids)
            {
                if (_diagnosticWorker.CancellationPending)
                {
                    break;
                }

                try
                {
                    // create temporary file path
                    string tempPath = Path.Combine(Path.GetTempPath(), guid + "_Diagnostic.bmp");

                    // make model suffixed correctly
                    int mimaImageType;
                    lock (_locker)
                    {
                        mimaImageType = _imageTypeDictionary[int.Parse(guid)];
                    }
                    if (mimaImageType == (int) DX_IMAGE_TYPE.INOVIEW_RESTORATION)
                    {
                        // Only the extension changes, for example "1007_Diagnostic.bmp" becomes
                        // "1007_Diagnostic.stl". The same type test below then picks the byte read
                        // instead of the bitmap load.
                        tempPath = Path.ChangeExtension(tempPath, "stl");
                    }

                    // retrieve the image
                    lock (_locker)
                    {
                        // get bitmap of image
                        short retVal = PmbWrapper.DxGetImageByID(int.Parse(guid), (int) AW_SCALE_VALUES.REAL_SIZE,
                            (int) AW_INDICATION_VALUES.OFF, (int) AW_SAVE_FORMAT.BMP,
                            System.Text.Encoding.ASCII.GetBytes(tempPath));
                        PmbError.CheckPmBridgeReturn("DxGetImageByID", retVal);
                    }

                    // convert to appropriate data then delete from disk
                    AssetDiagnostic asset = new AssetDiagnostic
                    {
                        Guid = guid
                    };

                    if (mimaImageType == (int) DX_IMAGE_TYPE.INOVIEW_RESTORATION)
                    {
                        asset.DiagnosticData = File.ReadAllBytes(tempPath);
                    }
                    else
                    {
                        asset.DiagnosticImage = BitmapUtility.LoadBitmapFromFile(tempPath);
                    }

                    // Deleted after loading, so each diagnostic leaves no file in the temp folder
                    // when it succeeds.
                    File.Delete(tempPath);
                    _diagnosticWorker.ReportProgress(0, asset);
                }
                catch (Exception ex)
                {
                    _diagnosticWorker.ReportProgress(0, ex);
                }
            }

            if (_diagnosticWorker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Same routing as the metadata handler: exceptions become DiagnosticError without stopping
        /// the run, and AssetDiagnostic results become DiagnosticReady.
        /// </summary>
        private void _diagnosticWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is Exception exception) // abnormal termination with error
            {
                Logger.LogError(exception);
                DiagnosticError?.Invoke(this, exception);
                return;
            }

            Logger.LogInfo($"DiagnosticReady");
            DiagnosticReady?.Invoke(this, (AssetDiagnostic)e.UserState);
        }

        /// <summary>
        /// As with metadata, an error from DoWork raises DiagnosticError and is still followed by
        /// DiagnosticsComplete unless the run was cancelled.
        /// </summary>
        private void _diagnosticWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null) // abnormal termination with error
            {
                Logger.LogError(e.Error);
                DiagnosticError?.Invoke(this, e.Error);
            }

            if (e.Cancelled)
            {
                Logger.LogInfo("DiagnosticsCancelled.");
                DiagnosticsCancelled?.Invoke(this, EventArgs.Empty);
                return;
            }

            Logger.LogInfo("DiagnosticsComplete.");
            DiagnosticsComplete?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Data Conversion

        /// <summary>
        /// Any type not listed throws. In the metadata pass this turns that image, or a viewset
        /// containing it, into a reported error instead of a metadata item.
        /// </summary>
        private static AssetCategory DxImageTypeToCategory(int dxImageType)
        {
            switch (dxImageType)
            {
                case (int) DX_IMAGE_TYPE.INOVIEW_PANORAMIC:
                case (int) DX_IMAGE_TYPE.INOVIEW_SCAN:
                case (int) DX_IMAGE_TYPE.INOVIEW_CEPHALOGRAM:
                case (int) DX_IMAGE_TYPE.NON_SPECIFIC_IMAGE:
                    return AssetCategory.Panorex;
                case (int) DX_IMAGE_TYPE.IMAGE:
                    return AssetCategory.Photo;
                case (int) DX_IMAGE_TYPE.XR_IMAGE:
                    return AssetCategory.Radiograph;
                case (int) DX_IMAGE_TYPE.INOVIEW_X3DCEPHALOGRAM:
                case (int) DX_IMAGE_TYPE.INOVIEW_X3DPANORAMIC:
                case (int) DX_IMAGE_TYPE.INOVIEW_X3DSCAN:
                    return AssetCategory.ThreeDeeModel;
                case (int) DX_IMAGE_TYPE.INOVIEW_RESTORATION:
                case (int)DX_IMAGE_TYPE.SCANNED_3D_MODEL:
                    return AssetCategory.ThreeDeeVolume;
                default:
                    throw new ArgumentOutOfRangeException($"Unknown DxImageType: {dxImageType}");
            }
        }

        /// <summary>
        /// Zero-pads the date to 8 digits and the time to 6, so a time of 93005 becomes "093005"
        /// and parses as 09:30:05. The result is read as local time and converted to UTC.
        /// Out-of-range values throw FormatException, which the metadata loop reports for that
        /// image.
        /// </summary>
        private static DateTime DxImageDateTimeToDateTime(int dxImageDate, int dxImageTime)
        {
            return DateTime.ParseExact(
                dxImageDate.ToString("D8", CultureInfo.InvariantCulture) + ":" +
                dxImageTime.ToString("D6", CultureInfo.InvariantCulture),
                "yyyyMMdd:HHmmss",
                CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal).ToUniversalTime();
        }

        /// <summary>
        /// Index 0 of the mask is skipped, and every non-zero flag from 1 on is converted. Indexes
        /// 1 to 8 are reversed with 9 - i, so 1 becomes 8 and 8 becomes 1. Indexes 17 to 24 become
        /// 16 + (25 - i), so 17 becomes 24 and 24 becomes 17. All other indexes pass through
        /// unchanged, so 10 stays 10. The result follows mask order and is not sorted.
        /// </summary>
        private static int[] DxToothMaskToToothNumbers(short[] toothMask)
        {
            List<int> toothNumbers = new List<int>();

            for (int i = 1; i < toothMask.Length; i++) // from 1, because we don't deal with missing teeth
            {
                if (toothMask[i] != 0)
                {
                    if (i < 9) // right side
                    {
                        toothNumbers.Add(ToothUtility.UniversalToFdi(9 - i, true));
                    }
                    else if (i > 16 && i < 25) // left side
                    {
                        toothNumbers.Add(ToothUtility.UniversalToFdi(16 + (25 - i), true));
                    }
                    else // right or left unknown, doesn't matter
                    {
                        toothNumbers.Add(ToothUtility.UniversalToFdi(i, true));
                    }
                }
            }

            return toothNumbers.ToArray();
        }

        #endregion

        /// <summary>
        /// Fetches the medium overview of each non-zero id through a temp file, then draws each
        /// bitmap into its rectangle scaled by 0.5 on a 960x540 24-bit canvas. rects and imageGuids
        /// must be the same length and in the same slot order, as DxGetStudyInfo returns them.
        /// </summary>
        private Bitmap GenerateViewsetThumbnail(PmbRectStruct[] rects, int[] imageGuids)
        {
            const int width = 960;
            const int height = 540;

            Logger.LogInfo($"Retrieving {rects.Length} images to construct thumbnail.");

            Bitmap viewsetThumbnail = new Bitmap(width, height, PixelFormat.Format24bppRgb);

            Bitmap[] images = new Bitmap[imageGuids.Length];
            for (int i = 0; i < images.Length; i++)
            {
                if (imageGuids[i] != 0)
                {
                    string tempPath = Path.Combine(Path.GetTempPath(), $"{imageGuids[i]}_Preview.bmp");
                    lock (_locker)
                    {
                        short retVal = PmbWrapper.DxGetOverviewImageByID(imageGuids[i],
                            (int) DX_IMAGE_VIEW_SIZE.MEDIUM_IMAGE,
                            System.Text.Encoding.ASCII.GetBytes(tempPath));
                        PmbError.CheckPmBridgeReturn("DxGetOverviewImageByID", retVal);
                    }

                    images[i] = BitmapUtility.LoadBitmapFromFile(tempPath);
                    File.Delete(tempPath);
                }
            }

            // Half scale maps the 1920x1080 layout space reported as ViewsetSize onto the 960x540
            // canvas.
            float scale = 0.5f;

            using (Graphics g = Graphics.FromImage(viewsetThumbnail))
            {
                for (int i = 0; i < images.Count(); i++)
                {
                    RectangleF rect = new RectangleF(rects[i].x * scale, rects[i].y * scale, rects[i].w * scale, rects[i].h * scale);

                    if (imageGuids[i] != 0)
                    {
                        // Zero-id slots have no bitmap and are left undrawn.
                        PaintUtility.DrawBitmapInsideRectangle(g, images[i], rect, false);
                    }
                }
            }

            return viewsetThumbnail;
        }

        /// <summary>
        /// Carries the caller's patient and guid list into DoWork through e.Argument.
        /// </summary>
        private class WorkerArgs
        {
            public Patient Patient;
            public string[] Guids;
        }
    }
}
