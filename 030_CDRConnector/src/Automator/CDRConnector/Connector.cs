/*
 * Connects a host's patient and imaging workflow to the CDR DICOM application by querying its COM
 * data library and automating its exam document. The host selects a patient, then asks for
 * metadata, previews and diagnostics. Each request finds the matching CDR patient, study, view set
 * or image through a data query and raises its Ready events synchronously, then raises the Error
 * and Complete events after a short delay once the call has returned. Images become bitmaps either
 * by exporting through an exam document or by replaying the image's stored change list with the
 * image-processing library. Asset loads, acquisitions and integrations load data into the exam
 * document and bring its window forward, while patient changes close running CDR processes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Automator.Connector;
using Automator.Utility;
using BitFactory.Logging;
using CDRDATALib;
using CDRImageProcessLib;
using Microsoft.Win32;

namespace Automator.CDRConnector
{
    public partial class Connector : IConnector
    {
        /// <summary>
        /// The host patient last passed to SelectPatient; ClearPatient sets it to null.
        /// SearchForCdrPatient reads its Guid as the CDR patient ID number, so it must be set
        /// before RequestMetadata looks up a patient.
        /// </summary>
        private Patient _patient;
        /// <summary>
        /// When non-null, GetCdrDataQuery creates queries through this application instead of
        /// through a standalone data factory.
        /// </summary>
        private CDRDicom.Application _cdrApplication;
        /// <summary>
        /// When non-null, ProcessCdrImage exports images through this document instead of replaying
        /// change lists, and asset loads, acquisitions and integrations load CDR data into it.
        /// </summary>
        private CDRDicom.ExamDocument _cdrExamDocument;
        /// <summary>
        /// Cached CDR patient matching _patient, filled lazily by SearchForCdrPatient. The
        /// connector owns this reference: only SelectPatient and ClearPatient release it, and
        /// callers that get it back from CreateAndLoadCdrPatient must not release it.
        /// </summary>
        private CDRDATALib.ICDRPatient _cdrPatient;

        /// <summary>
        /// Delay in milliseconds used between window automation steps and before the delayed
        /// Complete and Error events.
        /// </summary>
        private const int SleepTime = 250;
        /// <summary>
        /// Message value sent to a button handle so that the button acts as if it had been clicked.
        /// </summary>
        private const int BM_CLICK = 245;

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow", SetLastError = true)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// With parentHandle IntPtr.Zero this searches top-level windows; with a window handle it
        /// searches that window's children. Matching is by class name and title, and IntPtr.Zero is
        /// returned when nothing matches.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindowEx", SetLastError = true)]
        public static extern IntPtr FindWindowEx(IntPtr parentHandle, IntPtr childAfter, string className, string windowTitle);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, uint Msg, uint wParam, uint lParam);

        #region Logging

        /// <summary>
        /// This logger is static, so all Connector instances share one set of loggers.
        /// ConfigureLogging looks each logger up by name before adding it, so building several
        /// connectors does not attach duplicates.
        /// </summary>
        public static readonly CompositeLogger Logger = new CompositeLogger();

        /// <summary>
        /// Attaches trace and rolling file loggers when logging is enabled, records version
        /// details, then deletes connector log files in the user app-data folder that were created
        /// 30 or more days ago. When logging is disabled nothing is added here, but the info lines
        /// still go to whatever loggers the shared Logger already holds.
        /// </summary>
        private void ConfigureLogging()
        {
            var logfileDir = IniSettingsUtility.UserAppDataPath;
            if (ConnectorSettings.EnableLogging)
            {
                if (Logger.FindLogger("TraceLogger") == null)
                    Logger.AddLogger("TraceLogger", new TraceLogger());

                if (Logger.FindLogger("RollingFileLogger") == null)
                {
                    // The file name keeps the CDR_Connector_ prefix and the .txt extension that
                    // the cleanup pattern below matches.
                    Logger.AddLogger("RollingFileLogger", new RollingFileLogger(new RollingFileLogger.RollOverDateStrategy(Path.Combine(logfileDir, "CDR_Connector_{timestamp:yyyy_MM_dd}.txt"))));
                }
            }

            Logger.Application = "CDR Connector";
            Logger.LogInfo("Assembly load. Version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
            Logger.LogInfo("Operating system version string: " + Environment.OSVersion.VersionString);
            // Example: a file created 31 days ago has TotalDays of 31, which is at least 30, so it
            // is deleted, while one created 29.9 days ago stays. Any failure, such as a missing
            // folder or a locked file, is logged and swallowed so that construction still
            // completes.
            try
            {
                var logs = Directory.GetFiles(logfileDir, "CDR_Connector_*.txt");
                foreach (string logfilePath in logs.Where(logfilePath => (DateTime.Now-File.GetCreationTime(logfilePath)).TotalDays >= 30))
                {
                    File.Delete(logfilePath);
                }
            }
            catch(Exception ex)
            {
                Logger.LogError(ex);
            }
        }

        #endregion

        #region IConnector

        public string Guid => "845a2c56-5485-4d25-96c0-439ad2a8d1ea";

        public string ShortName => "CDR DICOM";

        public string LongName => "Schick CDR DICOM";

        public Bitmap ToolbarIcon => Properties.Resources.CDR;

        public void SetLicensingInformation(String additionalInfo)
        {
        }

        /// <summary>
        /// MetadataReady fires once for each non-empty study view set and once for each image that
        /// view set lists, all before MetadataComplete. MetadataError, when raised, comes just
        /// before MetadataComplete.
        /// </summary>
        public event EventHandler<AssetMetadata> MetadataReady;

        public event EventHandler<Exception> MetadataError;

        public event EventHandler MetadataComplete;

        public event EventHandler MetadataCancelled;

        /// <summary>
        /// PreviewReady fires once for each guid that resolves and loads. PreviewError, if raised,
        /// precedes PreviewsComplete, which is raised on every run.
        /// </summary>
        public event EventHandler<AssetPreview> PreviewReady;

        public event EventHandler<Exception> PreviewError;

        public event EventHandler PreviewsComplete;

        public event EventHandler PreviewsCancelled;

        /// <summary>
        /// DiagnosticReady fires once for each single loadable image. DiagnosticError, if raised,
        /// precedes DiagnosticsComplete, which is raised on every run.
        /// </summary>
        public event EventHandler<AssetDiagnostic> DiagnosticReady;

        public event EventHandler<Exception> DiagnosticError;

        public event EventHandler DiagnosticsComplete;

        public event EventHandler DiagnosticsCancelled;

        public event EventHandler<AcquisitionMetadata> AcquisitionOccurred;

        /// <summary>
        /// Cached Maximus processing XML built by GetMaximusXml. An empty string means it has not
        /// been built yet, and RequestMetadata resets it so that each metadata pass rereads the CDR
        /// settings.
        /// </summary>
        private string _maximusXml = string.Empty;

        /// <summary>
        /// Dropping the cached CDR patient makes the next RequestMetadata search again for the new
        /// patient. The method then releases automation and closes any running CDR processes, which
        /// can block for several seconds before the remaining ones are force-killed.
        /// </summary>
        public void SelectPatient(Patient patient)
        {
            Logger.LogInfo("SelectPatient. Id: " + patient.Guid);
            _patient = patient;
            if (_cdrPatient != null)
            {
                Marshal.ReleaseComObject(_cdrPatient);
                _cdrPatient = null;
            }

            ReleaseCdrAutomation();
            CloseCdrInstances();
        }

        /// <summary>
        /// Performs the same teardown as SelectPatient but leaves no patient selected.
        /// RequestMetadata then needs another SelectPatient first, because SearchForCdrPatient
        /// reads _patient.Guid.
        /// </summary>
        public void ClearPatient()
        {
            Logger.LogInfo("ClearPatient.");

            // The cached application patient is released here and in SelectPatient; the next
            // lookup depends on this having been cleared.
            _patient = null;
            if (_cdrPatient != null)
            {
                Marshal.ReleaseComObject(_cdrPatient);
                _cdrPatient = null;
            }

            ReleaseCdrAutomation();
            CloseCdrInstances();
        }

        /// <summary>
        /// The method is async void and the study loop runs synchronously on the caller's thread,
        /// so every MetadataReady fires before the first await. MetadataError and MetadataComplete
        /// fire at least SleepTime later, after the caller has regained control. Exceptions thrown
        /// inside the try never reach the caller; they become MetadataError followed by
        /// MetadataComplete.
        /// </summary>
        public async void RequestMetadata()
        {
            Logger.LogInfo("RequestMetadata.");

            // The lookup is lazy and runs only when no patient is cached. If _cdrPatient is still
            // null afterwards, CDR held either zero patients or several patients with this ID.
            if (_cdrPatient == null)
                SearchForCdrPatient();
            if (_cdrPatient == null)
            {
                Logger.LogInfo("CDR Patient does not exist.");
                Logger.LogInfo("MetadataComplete.");
                // Even when there is no patient, the host still gets MetadataComplete, delayed the
                // same way as on the normal path.
                await SimulateThread();
                MetadataComplete?.Invoke(this, EventArgs.Empty);
                return;
            }

            // Forces GetMaximusXml to reread the CDR settings the next time a diagnostic image is
            // processed without an exam document.
            _maximusXml = string.Empty;

            // The factory is needed even when automation is running, because view sets are created
            // from it. It is released together with the query in the finally block.
            ICDRDataFactory cdrDataFactory = new CDRDataFactoryClass();
            var cdrDataQuery = GetCdrDataQuery(cdrDataFactory);
            ICDRStudy[] studies = null;

            try
            {
                // CDR collections are 1-based: with studyCount 3, GetData(1) to GetData(3) fill
                // studies[0] to studies[2]. All studies are captured before any view set is
                // loaded, because the same query is cleared and reused for image queries inside
                // the loop.
                var studyCount = cdrDataQuery.DoQueryWithPatient(_cdrPatient, SEARCH_LEVEL.SEARCH_LEVEL_STUDY);
                Logger.LogInfo($"{studyCount} studies retrieved.");
                studies = new ICDRStudy[studyCount];
                for (var studyIndex = 1; studyIndex <= studyCount; studyIndex++)
                {
                    studies[studyIndex-1] = (ICDRStudy) cdrDataQuery.GetData(studyIndex);
                }

                foreach (var study in studies)
                {
                    // Each study's view set is loaded into a fresh unassigned view set. A failed
                    // load skips the study without raising any event, and the finally block still
                    // releases what was created.
                    var viewSet = cdrDataFactory.CreateUnassignedViewSet();
                    ICDRViewSetItem[] viewSetItems = null;
                    ICDRImage[] cdrImages = null;
                    try
                    {
                        var viewsetLoadSuccess = viewSet.Load(study.ViewSetUID);
                        Logger.LogInfo($"{study.ViewSetUID} ViewSet loaded successfully: {viewsetLoadSuccess}");
                        if (!viewsetLoadSuccess) continue;

                        // This record describes the study as a whole. It is flagged as a view set,
                        // with no diagnostic and no tooth numbers, and its categories and asset
                        // guids are filled in below.
                        AssetMetadata am = new AssetMetadata
                        {
                            AcquisitionDate = study.Date.ToUniversalTime(),
                            Guid = study.UID,
                            ToothNumbers = new int[0],
                            IsAssetViewset = true,
                            IsDiagnosticAvailable = false,
                            DiagnosticFormat = DataFormat.StandardDicom
                        };

                        // The view set's own mode supplies the first category, and image sources
                        // add others without duplicates. An unrecognised mode makes
                        // GetCategoryFromMode throw, which ends the whole request with
                        // MetadataError.
                        var categories = new List<AssetCategory> {GetCategoryFromMode(viewSet.Mode)};
                        var viewSetCount = viewSet.Count;
                        Logger.LogInfo($"Retrieving {viewSetCount} viewSet items.");
                        viewSetItems = new ICDRViewSetItem[viewSetCount];
                        for (var viewSetIndex = 1; viewSetIndex <= viewSetCount; viewSetIndex++)
                        {
                            viewSetItems[viewSetIndex - 1] = viewSet[viewSetIndex];
                        }

                        // These are the image UIDs the view set places, in view-set order. Empty
                        // slots and any item that points back at the view set itself are left out.
                        var viewSetImageIds = viewSetItems
                            .Where(viewSetItem =>
                                !string.IsNullOrEmpty(viewSetItem.ImageUID) && viewSetItem.ImageUID != viewSet.UID)
                            .Select(viewSetItem => viewSetItem.ImageUID).ToArray();

                        // The study list is already captured, so the query can be cleared and
                        // reused for this study's images.
                        cdrDataQuery.Clear();
                        var imageCount = cdrDataQuery.DoQueryWithStudy(study, SEARCH_LEVEL.SEARCH_LEVEL_IMAGE);
                        Logger.LogInfo($"{imageCount} images retrieved for study: {study.UID}.");
                        cdrImages = new ICDRImage[imageCount];
                        for (var imageIndex = 1; imageIndex <= imageCount; imageIndex++)
                        {
                            cdrImages[imageIndex-1] = (ICDRImage)cdrDataQuery.GetData(imageIndex);
                        }
                        var imageGuids = new List<String>();
                        // First pass: keep only images the view set lists, excluding the view
                        // set's own image record, and gather their categories.
                        foreach (var cdrImage in cdrImages)
                        {
                            var imageUid = cdrImage.UID;
                            if (imageUid == viewSet.UID)
                            {
                                Logger.LogInfo("Skipping viewSet CDR Image object.");
                                continue;
                            }

                            if (!viewSetImageIds.Contains(imageUid))
                            {
                                Logger.LogInfo("Skipping CDR Image object not listed in viewSet.");
                                continue;
                            }

                            imageGuids.Add(imageUid);

                            var imageCategory = GetCategoryFromMode(cdrImage.ImageSource);
                            if (!categories.Contains(imageCategory)) categories.Add(imageCategory);
                        }

                        am.Categories = categories.ToArray();
                        // Asset guids keep view-set order but drop listed UIDs that the image
                        // query did not return. Example: the view set lists A, B and C, and the
                        // query returns B, A and D; imageGuids becomes B, A and AssetGuids becomes
                        // A, B.
                        am.AssetGuids = viewSetImageIds.Where(viewSetImageId =>
                            imageGuids.Contains(viewSetImageId)).ToArray();

                        // When none of a view set's images are present, this study raises no
                        // events at all, not even the study record.
                        if (am.AssetGuids.Length == 0)
                        {
                            Logger.LogInfo("Skipping empty study.");
                            continue;
                        }

                        Logger.LogInfo("MetadataReady.");
                        // The study record is raised before its images, so a handler sees the view
                        // set before the assets it refers to.
                        MetadataReady?.Invoke(this, am);

                        // Second pass over the same images with the same filters, raising one
                        // image record each. It must follow the study record above.
                        foreach (var cdrImage in cdrImages)
                        {
                            var imageUid = cdrImage.UID;
                            if (imageUid == viewSet.UID)
                            {
                                Logger.LogInfo("Skipping viewSet CDR Image object.");
                                continue;
                            }

                            if (!viewSetImageIds.Contains(imageUid))
                            {
                                Logger.LogInfo("Skipping CDR Image object not listed in viewSet.");
                                continue;
                            }

                            // Per-image record: a diagnostic is available as a bitmap, the
                            // category comes from the image source, and tooth numbers come from
                            // the anatomic structure codes. An unknown code throws and ends the
                            // request.
                            am = new AssetMetadata
                            {
                                AcquisitionDate = cdrImage.AcqDate.ToUniversalTime(),
                                AssetGuids = null,
                                Guid = cdrImage.UID,
                                Categories = new[] {GetCategoryFromMode(cdrImage.ImageSource)},
                                IsAssetViewset = false,
                                IsDiagnosticAvailable = true,
                                DiagnosticFormat = DataFormat.Bitmap,
                                ToothNumbers = GetTeethFromAnatomicStructure(cdrImage.AnatomicStructure)
                            };

                            Logger.LogInfo("MetadataReady.");
                            MetadataReady?.Invoke(this, am);
                        }
                    }
                    finally
                    {
                        // This block runs for every study, skipped ones included. It releases the
                        // images, view set items and view set created in this iteration, and skips
                        // any array left null because an earlier step failed.
                        if (cdrImages != null)
                        {
                            foreach (var cdrImage in cdrImages)
                            {
                                Marshal.ReleaseComObject(cdrImage);
                            }
                        }
                        if (viewSetItems != null)
                        {
                            foreach (var viewSetItem in viewSetItems)
                            {
                                Marshal.ReleaseComObject(viewSetItem);
                            }
                        }

                        Marshal.ReleaseComObject(viewSet);
                    }
                }
            }
            catch (Exception ex)
            {
                // The await comes before the error is raised so that the error arrives after the
                // caller has returned, just as completion does. The finally block then adds a
                // further delay before MetadataComplete.
                await SimulateThread();
                Logger.LogInfo("MetadataError.");
                Logger.LogError(ex);
                MetadataError?.Invoke(this, ex);
            }
            finally
            {
                // MetadataComplete is raised in every outcome, after MetadataError when one
                // occurred. The studies, the query and its factory are released only after that.
                await SimulateThread();

                Logger.LogInfo("MetadataComplete.");
                MetadataComplete?.Invoke(this, EventArgs.Empty);

                if (studies != null)
                {
                    foreach (var cdrStudy in studies)
                    {
                        Marshal.ReleaseComObject(cdrStudy);
                    }
                }
                ReleaseCdrDataQuery(cdrDataQuery, cdrDataFactory);
            }
        }

        /// <summary>
        /// Only logs and raises MetadataCancelled with null event data; no field of this class is
        /// changed.
        /// </summary>
        public void CancelMetadataRequest()
        {
            Logger.LogInfo("CancelMetadataRequest.");
            Logger.LogInfo("MetadataCancelled.");
            MetadataCancelled?.Invoke(this, null);
        }

        /// <summary>
        /// Each guid is tried first as an image UID and then as a study UID, and one PreviewReady
        /// is raised for whatever is found. Queries are limited to _cdrPatient as cached by an
        /// earlier RequestMetadata; this method does not look the patient up. Guids that match
        /// nothing or whose data fails to load are skipped after logging.
        /// </summary>
        public async void RequestPreviews(string[] guids)
        {
            Logger.LogInfo($"RequestPreviews. Length: {guids.Length}");

            ICDRDataFactory cdrDataFactory = new CDRDataFactoryClass();
            var cdrDataQuery = GetCdrDataQuery(cdrDataFactory);
            try
            {
                foreach (var guid in guids)
                {
                    // Clearing on each pass removes the previous guid's criteria, including the
                    // study UID set in the fallback branch.
                    cdrDataQuery.Clear();
                    cdrDataQuery.Image_UID = guid;

                    var imageCount = cdrDataQuery.DoQueryWithPatient(_cdrPatient, SEARCH_LEVEL.SEARCH_LEVEL_IMAGE);
                    Logger.LogInfo($"{imageCount} images retrieved for image: {guid}");

                    // Exactly one image gives a preview-quality bitmap, and zero means the guid is
                    // retried as a study. More than one throws, which stops the remaining guids
                    // and reports PreviewError followed by PreviewsComplete.
                    if (imageCount == 1)
                    {
                        ICDRImage image = null;
                        try
                        {
                            image = (ICDRImage) cdrDataQuery.GetData(1);
                            var imageLoadSuccess = image.LoadImageData();
                            Logger.LogInfo($"{guid} image data loaded successfully: {imageLoadSuccess}");
                            if (!imageLoadSuccess)
                            {
                                Logger.LogInfo("Skipping unavailable image.");
                                continue;
                            }

                            // PreviewImage can be null when an exam document exists but its export
                            // reports failure, because ProcessCdrImage returns null in that case.
                            AssetPreview ap = new AssetPreview
                            {
                                AssetRects = null,
                                Guid = guid,
                                PreviewImage = ProcessCdrImage(image, true)
                            };

                            Logger.LogInfo("PreviewReady.");
                            PreviewReady?.Invoke(this, ap);
                        }
                        finally
                        {
                            if (image != null)
                            {
                                Marshal.ReleaseComObject(image);
                            }
                        }
                    }
                    else if (imageCount == 0)
                    {
                        cdrDataQuery.Clear();
                        // The same guid is retried as a study UID, and from here imageCount holds
                        // a study count.
                        cdrDataQuery.Study_UID = guid;

                        imageCount = cdrDataQuery.DoQueryWithPatient(_cdrPatient, SEARCH_LEVEL.SEARCH_LEVEL_STUDY);
                        Logger.LogInfo($"{imageCount} studies retrieved for image: {guid}");

                        if (imageCount == 1)
                        {
                            ICDRStudy cdrStudy = null;
                            ICDRViewSet viewSet = null;
                            try
                            {
                                cdrStudy = (ICDRStudy) cdrDataQuery.GetData(1);
                                viewSet = cdrDataFactory.CreateUnassignedViewSet();
                                var viewSetLoadSuccess = viewSet.Load(cdrStudy.ViewSetUID);
                                Logger.LogInfo(
                                    $"{guid} viewSet loaded successfully: {viewSetLoadSuccess}");
                                if (!viewSetLoadSuccess)
                                {
                                    Logger.LogInfo("Skipping unavailable viewSet.");
                                    continue;
                                }
                                
                                // ViewsetSize matches the fixed 1024x768 canvas that
                                // GenerateViewSetThumbnail draws on. AssetRects is filled through
                                // the out argument with the areas where images were drawn.
                                AssetPreview ap = new AssetPreview
                                {
                                    Guid = guid,
                                    ViewsetSize = new Size(1024, 768)
                                };
                                // The shared query is passed in and reused for each item's image
                                // lookup, and the Clear at the start of the next guid resets it.
                                ap.PreviewImage = GenerateViewSetThumbnail(viewSet, cdrDataQuery, out ap.AssetRects);

                                Logger.LogInfo("PreviewReady.");
                                PreviewReady?.Invoke(this, ap);
                            }
                            finally
                            {
                                if (viewSet != null)
                                {
                                    Marshal.ReleaseComObject(viewSet);
                                }
                                if (cdrStudy != null)
                                {
                                    Marshal.ReleaseComObject(cdrStudy);
                                }
                            }
                        }
                        else
                        {
                            Logger.LogInfo("Skipping unavailable study.");
                        }
                    }
                    else
                    {
                        throw new Exception("Multiple image results returned for guid!");
                    }
                }
            }
            catch (Exception ex)
            {
                await SimulateThread();
                Logger.LogInfo("PreviewError.");
                Logger.LogError(ex);
                PreviewError?.Invoke(this, ex);
            }
            finally
            {
                // PreviewsComplete always follows, after PreviewError when one occurred. The query
                // and its factory are released last.
                await SimulateThread();

                Logger.LogInfo("PreviewsComplete.");
                PreviewsComplete?.Invoke(this, EventArgs.Empty);
                ReleaseCdrDataQuery(cdrDataQuery, cdrDataFactory);
            }
        }

        public void CancelPreviewsRequest()
        {
            Logger.LogInfo("CancelPreviewsRequest.");
            Logger.LogInfo("PreviewsCancelled.");
            PreviewsCancelled?.Invoke(this, null);
        }

        /// <summary>
        /// Works like the single-image path of RequestPreviews, but calls ProcessCdrImage with
        /// isPreview false. Without an exam document the full change list is therefore replayed,
        /// Maximus processing included. Guids that do not resolve to exactly one image, or whose
        /// data fails to load, are logged and skipped rather than thrown.
        /// </summary>
        public async void RequestDiagnostics(string[] guids, bool includeAIDiagnostics)
        {
            Logger.LogInfo($"RequestDiagnostics. Length: {guids.Length}");

            // No factory is needed here, so GetCdrDataQuery releases any temporary factory itself
            // and only the query is released at the end.
            var cdrDataQuery = GetCdrDataQuery();
            try
            {
                foreach (var guid in guids)
                {
                    cdrDataQuery.Clear();
                    cdrDataQuery.Image_UID = guid;

                    var imageCount = cdrDataQuery.DoQueryWithPatient(_cdrPatient, SEARCH_LEVEL.SEARCH_LEVEL_IMAGE);
                    Logger.LogInfo($"{imageCount} images retrieved for image: {guid}");
                    if (imageCount == 1)
                    {
                        ICDRImage image = null;
                        try
                        {
                            image = (ICDRImage) cdrDataQuery.GetData(1);
                            var imageLoadSuccess = image.LoadImageData();
                            Logger.LogInfo($"{guid} image data loaded successfully: {imageLoadSuccess}");
                            if (!imageLoadSuccess)
                            {
                                Logger.LogInfo("Skipping unavailable image.");
                                continue;
                            }

                            AssetDiagnostic ad = new AssetDiagnostic
                            {
                                Guid = guid,
                                DiagnosticImage = ProcessCdrImage(image, false)
                            };

                            Logger.LogInfo("DiagnosticReady");
                            DiagnosticReady?.Invoke(this, ad);
                        }
                        finally
                        {
                            if (image != null)
                            {
                                Marshal.ReleaseComObject(image);
                            }
                        }
                    }
                    else
                    {
                        Logger.LogInfo("Skipping missing image.");
                    }
                }
            }
            catch (Exception ex)
            {
                await SimulateThread();
                Logger.LogInfo("DiagnosticError.");
                Logger.LogError(ex);
                DiagnosticError?.Invoke(this, ex);
            }
            finally
            {
                await SimulateThread();

                Logger.LogInfo("DiagnosticsComplete.");
                DiagnosticsComplete?.Invoke(this, EventArgs.Empty);
                ReleaseCdrDataQuery(cdrDataQuery);
            }
        }

        public void CancelDiagnosticsRequest()
        {
            Logger.LogInfo("CancelDiagnosticRequest.");
            Logger.LogInfo("DiagnosticsCancelled.");
            DiagnosticsCancelled?.Invoke(this, null);
        }

        /// <summary>
        /// Opens a guid in the CDR exam document, treating it first as an image UID and otherwise
        /// as a study UID, then shows the window. It runs synchronously and lets exceptions reach
        /// the caller, for example when no single study matches or the load returns false. DoQuery
        /// searches without restricting results to the cached patient.
        /// </summary>
        public void RequestAssetLoad(string guid)
        {
            Logger.LogInfo("RequestAssetLoad. Guid: " + guid);

            // This call comes before anything uses _cdrExamDocument, which LoadCDRData below
            // relies on.
            InitializeCdrAutomation();

            var cdrDataQuery = GetCdrDataQuery();
            ICDRStudy cdrStudy = null;
            try
            {
                cdrDataQuery.Image_UID = guid;

                // An image UID leads to its study through its series. The series and image are
                // released at once, while the study is kept for loading and released in the outer
                // finally.
                if (cdrDataQuery.DoQuery(SEARCH_LEVEL.SEARCH_LEVEL_IMAGE) == 1)
                {
                    Logger.LogInfo("Image found in CDR.");
                    ICDRImage cdrImage = null;
                    ICDRSeries cdrSeries = null;
                    try
                    {
                        cdrImage = (ICDRImage) cdrDataQuery.GetData(1);
                        cdrSeries = cdrImage.GetSeries();
                        cdrStudy = cdrSeries.GetStudy();
                        Logger.LogInfo("Study retrieved from CDR Image.");
                    }
                    finally
                    {
                        if (cdrSeries != null)
                        {
                            Marshal.ReleaseComObject(cdrSeries);
                        }
                        if (cdrImage != null)
                        {
                            Marshal.ReleaseComObject(cdrImage);
                        }
                    }
                }
                else
                {
                    Logger.LogInfo("Image not found in CDR. Searching for study.");
                    // Clear drops the image UID criterion, so the study query is not also filtered
                    // by it.
                    cdrDataQuery.Clear();
                    cdrDataQuery.Study_UID = guid;

                    if (cdrDataQuery.DoQuery(SEARCH_LEVEL.SEARCH_LEVEL_STUDY) == 1)
                    {
                        Logger.LogInfo("Study found in CDR.");
                        cdrStudy = (ICDRStudy) cdrDataQuery.GetData(1);
                    }
                    else
                    {
                        throw new Exception("Unable to find requested study in CDR.");
                    }
                }

                Logger.LogInfo("Launching Study in CDR.");
                // The exam document opens the whole study, even when the guid named a single
                // image.
                var studyLoadSuccess = _cdrExamDocument.LoadCDRData(cdrStudy);
                Logger.LogInfo($"Study launch success: {studyLoadSuccess}");
                if (!studyLoadSuccess)
                {
                    throw new Exception("Unable to successfully launch study in CDR.");
                }

                BringCdrToFront();
            }
            finally
            {
                if (cdrStudy != null)
                {
                    Marshal.ReleaseComObject(cdrStudy);
                }
                ReleaseCdrDataQuery(cdrDataQuery);
            }
        }

        /// <summary>
        /// Makes sure the patient exists in CDR, loads it into the exam document, brings CDR
        /// forward and starts a new exam; the result of NewExam is only logged. A CDR patient
        /// created for this call is released afterwards, while a cached _cdrPatient stays owned by
        /// the connector.
        /// </summary>
        public void RequestAcquisition(AcquisitionRequest request, Patient patient)
        {
            Logger.LogInfo("RequestAcquisition. Request: " + request.AcquisitionPreset);

            InitializeCdrAutomation();

            var cdrPatient = CreateAndLoadCdrPatient(patient);
            BringCdrToFront();

            Logger.LogInfo("Launching New Exam.");
            var newExamSuccess = _cdrExamDocument.NewExam(false);
            Logger.LogInfo($"New exam launch success: {newExamSuccess}");

            // A null _cdrPatient means CreateAndLoadCdrPatient created cdrPatient just for this
            // call, so it is released here.
            if (_cdrPatient == null && cdrPatient != null)
            {
                Marshal.ReleaseComObject(cdrPatient);
            }
        }

        /// <summary>
        /// Loads the patient's first study from the query when one exists, otherwise starts a new
        /// exam, and brings CDR to the front before either happens. As in RequestAcquisition, the
        /// patient is created in CDR when none is cached.
        /// </summary>
        public void RequestIntegration(Patient patient)
        {
            Logger.LogInfo("RequestIntegration. Id: " + patient.Guid);

            InitializeCdrAutomation();

            var cdrPatient = CreateAndLoadCdrPatient(patient);

            var examSuccess = false;
            var cdrDataQuery = GetCdrDataQuery();
            ICDRStudy existingStudy = null;
            try
            {
                var studyCount = cdrDataQuery.DoQueryWithPatient(cdrPatient, SEARCH_LEVEL.SEARCH_LEVEL_STUDY);
                Logger.LogInfo($"{studyCount} studies retrieved.");
                // When there are several studies, only the first query result is loaded.
                if (studyCount != 0)
                {
                    Logger.LogInfo("Launching Study in CDR.");
                    existingStudy = (ICDRStudy) cdrDataQuery.GetData(1);
                    examSuccess = _cdrExamDocument.LoadCDRData(existingStudy);
                    Logger.LogInfo($"Study launch success: {examSuccess}");
                }
            }
            finally
            {
                if (existingStudy != null)
                {
                    Marshal.ReleaseComObject(existingStudy);
                }
                // Follows the same ownership rule as RequestAcquisition: only a patient created
                // for this call is released.
                if (_cdrPatient == null && cdrPatient != null)
                {
                    Marshal.ReleaseComObject(cdrPatient);
                }
            }
            BringCdrToFront();

            // A new exam starts both when there was no study and when loading the study returned
            // false.
            if (examSuccess) return;

            Logger.LogInfo("Launching New Exam.");
            examSuccess = _cdrExamDocument.NewExam(false);
            Logger.LogInfo($"New exam launch success: {examSuccess}");
        }

        public UserControl GetSettingsControl()
        {
            return null;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// The returned task finishes after SleepTime on a thread-pool thread. Awaiting it makes
        /// the following event fire asynchronously, at least that long after the await, and on the
        /// captured synchronization context when there is one.
        /// </summary>
        private System.Threading.Tasks.Task SimulateThread()
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                Thread.Sleep(SleepTime);
            });
        }

        /// <summary>
        /// Logging is configured on construction, so ConnectorSettings.EnableLogging is read once
        /// for each instance.
        /// </summary>
        public Connector()
        {
            ConfigureLogging();
        }

        /// <summary>
        /// Blocks the calling thread while it closes every running CDRDicom process. For about five
        /// seconds it asks each main window to close, waits SleepTime, and clicks Yes in a dialog
        /// titled CDR Question or CDR DICOM for Windows when one is found. Whatever is still
        /// running after that is killed with Process.Kill.
        /// </summary>
        private void CloseCdrInstances()
        {
            var startTime = DateTime.Now;
            var cdrProcesses = GetCdrProcesses();
            while (cdrProcesses.Length != 0 && DateTime.Now - startTime < TimeSpan.FromSeconds(5))
            {
                foreach (var process in cdrProcesses)
                {
                    process.CloseMainWindow();
                    Thread.Sleep(SleepTime);

                    // Once the CDR Question dialog is answered, continue moves on to the next
                    // process without checking the second dialog title for this one.
                    var hWindow = FindWindowEx(IntPtr.Zero, IntPtr.Zero, "#32770", "CDR Question");
                    if (hWindow != IntPtr.Zero)
                    {
                        var hButton = FindWindowEx(hWindow, IntPtr.Zero, "Button", "&Yes");
                        if (hButton != IntPtr.Zero)
                        {
                            SetForegroundWindow(hWindow);
                            SendMessage(hButton, BM_CLICK, 0, 0);
                            Thread.Sleep(SleepTime);
                            continue;
                        }
                    }

                    hWindow = FindWindowEx(IntPtr.Zero, IntPtr.Zero, "#32770", "CDR DICOM for Windows");
                    if (hWindow != IntPtr.Zero)
                    {
                        var hButton = FindWindowEx(hWindow, IntPtr.Zero, "Button", "&Yes");
                        if (hButton != IntPtr.Zero)
                        {
                            SetForegroundWindow(hWindow);
                            SendMessage(hButton, BM_CLICK, 0, 0);
                            Thread.Sleep(SleepTime);
                        }
                    }
                }
                // The list is refreshed on each pass so that exited processes drop out. The loop
                // stops when none remain or when five seconds have passed since startTime; time is
                // only checked between passes, so a pass already running always finishes.
                Thread.Sleep(SleepTime);
                cdrProcesses = GetCdrProcesses();
            }

            // A fresh snapshot decides what still needs killing, including any process that
            // started during the loop.
            cdrProcesses = GetCdrProcesses();
            if (cdrProcesses.Length != 0)
            {
                Logger.LogWarning("Force closing CDR processes!");
                foreach (var process in cdrProcesses)
                {
                    process.Kill();
                }
            }
        }

        /// <summary>
        /// Matches processes named CDRDicom and leaves out those that have already exited.
        /// </summary>
        private Process[] GetCdrProcesses()
        {
            var processes = Process.GetProcessesByName("CDRDicom");
            return processes.Where(p => !p.HasExited).ToArray();
        }

        /// <summary>
        /// Looks up the CDR patient whose ID number equals the host patient's Guid and caches it
        /// only when exactly one patient matches. With several matches it logs an error and leaves
        /// _cdrPatient null, so later requests behave as though no patient exists.
        /// </summary>
        private void SearchForCdrPatient()
        {
            var cdrDataQuery = GetCdrDataQuery();
            try
            {
                cdrDataQuery.Patient_IDNumber = _patient.Guid;
                var patientResults = cdrDataQuery.DoQuery(SEARCH_LEVEL.SEARCH_LEVEL_PATIENT);
                if (patientResults == 1)
                {
                    Logger.LogInfo("Patient found in CDR.");
                    _cdrPatient = (CDRDATALib.ICDRPatient) cdrDataQuery.GetData(1);
                }
                else if (patientResults > 1)
                {
                    Logger.LogError("Multiple CDR Patients Returned!");
                }
                else
                {
                    Logger.LogInfo("Patient not found in CDR.");
                }
            }
            finally
            {
                ReleaseCdrDataQuery(cdrDataQuery);
            }
        }

        /// <summary>
        /// Returns the cached _cdrPatient when there is one; otherwise it creates and inserts a new
        /// CDR patient from the host data, and throws if the insert fails. It then loads the
        /// patient into the exam document and overwrites that document's patient fields with the
        /// host values. A created patient is not stored in _cdrPatient, which is why callers
        /// compare against _cdrPatient to decide whether to release the result.
        /// </summary>
        private CDRDATALib.ICDRPatient CreateAndLoadCdrPatient(Patient patient)
        {
            var cdrPatient = _cdrPatient;
            if (cdrPatient == null)
            {
                Logger.LogInfo("Patient was not found in CDR. Creating patient.");
                ICDRDataFactory cdrDataFactory = new CDRDataFactoryClass();
                try
                {
                    cdrPatient = cdrDataFactory.CreatePatient();
                    cdrPatient.IDNumber = patient.Guid;
                    cdrPatient.FirstName = patient.FirstName;
                    cdrPatient.LastName = patient.LastName;
                    // The birth date passes through FixDateForCom, so dates in or before the year
                    // 1900 are replaced before COM receives them.
                    cdrPatient.BirthDate = FixDateForCom(patient.DateOfBirth);
                    var insertSuccess = cdrPatient.AddNew();
                    Logger.LogInfo($"CDRPatient AddNew returned {insertSuccess}");
                    if (!insertSuccess)
                    {
                        // The object is released before the throw because the caller never
                        // receives it.
                        Marshal.ReleaseComObject(cdrPatient);
                        throw new Exception("CDR Patient could not be added!");
                    }
                }
                finally
                {
                    Marshal.ReleaseComObject(cdrDataFactory);
                }
            }

            Logger.LogInfo("Loading Exam Document CDR Patient.");

            // The load result is only logged; the exam patient is updated either way.
            var loadSuccess = _cdrExamDocument.LoadCDRData(cdrPatient);
            Logger.LogInfo($"CDR Patient load success: {loadSuccess}");

            Logger.LogInfo("Updating Exam Document CDR Patient.");
            CDRDATALib.ICDRPatient examPatient = null;
            try
            {
                // The exam document's patient is cleared and refilled with the host values even
                // when an existing CDR patient was loaded.
                examPatient = (CDRDATALib.ICDRPatient) _cdrExamDocument.Patient;
                examPatient.Clear();
                examPatient.IDNumber = patient.Guid;
                examPatient.FirstName = patient.FirstName;
                examPatient.LastName = patient.LastName;
                examPatient.BirthDate = FixDateForCom(patient.DateOfBirth);
            }
            finally
            {
                if (examPatient != null)
                {
                    Marshal.ReleaseComObject(examPatient);
                }
            }

            return cdrPatient;
        }

        /// <summary>
        /// Makes the exam document visible, calls ShowWindow on its window with the value 3, then
        /// gives it the foreground. Without an exam document it only logs.
        /// </summary>
        private void BringCdrToFront()
        {
            Logger.LogInfo("Bringing CDR to front.");
            if (_cdrExamDocument != null)
            {
                _cdrExamDocument.Visible = true;
                User32.ShowWindow(new IntPtr(_cdrExamDocument.hWnd), 3);
                User32.SetForegroundWindow(new IntPtr(_cdrExamDocument.hWnd));
            }
            else
            {
                Logger.LogInfo("CDR Exam Document does not exist.");
            }
        }

        /// <summary>
        /// When the CDR application quits, this logs the event and calls ReleaseCdrAutomation, the
        /// same teardown that SelectPatient and ClearPatient run.
        /// </summary>
        private void _cdrApplication_OnQuit()
        {
            Logger.LogInfo("CDR Application closed.");
            ReleaseCdrAutomation();
        }

        /// <summary>
        /// Prefers a query from the running CDR application. Otherwise it uses the caller's
        /// factory, which stays owned by the caller, or a temporary factory that is released at
        /// once. Every returned query is cleared so it starts without criteria, and it must be
        /// returned through ReleaseCdrDataQuery.
        /// </summary>
        private ICDRDataQuery GetCdrDataQuery(ICDRDataFactory cdrDataFactory = null)
        {
            ICDRDataQuery cdrDataQuery;
            if (_cdrApplication != null)
            {
                cdrDataQuery = (ICDRDataQuery) _cdrApplication.CreateDataQuery();
            }
            else
            {
                if (cdrDataFactory != null)
                {
                    cdrDataQuery = cdrDataFactory.CreateDataQuery();
                }
                else
                {
                    cdrDataFactory = new CDRDataFactoryClass();
                    cdrDataQuery = cdrDataFactory.CreateDataQuery();
                    Marshal.ReleaseComObject(cdrDataFactory);
                }
            }
            cdrDataQuery.Clear();
            return cdrDataQuery;
        }

        /// <summary>
        /// Clears and releases the query, and releases the factory too when one is passed. Pass the
        /// same factory that was given to GetCdrDataQuery, or none.
        /// </summary>
        private void ReleaseCdrDataQuery(ICDRDataQuery cdrDataQuery, ICDRDataFactory cdrDataFactory = null)
        {
            cdrDataQuery.Clear();
            Marshal.ReleaseComObject(cdrDataQuery);
            if (cdrDataFactory != null)
            {
                Marshal.ReleaseComObject(cdrDataFactory);
            }
        }

        /// <summary>
        /// Dates after the year 1900 are kept, and all others become new DateTime(0), which is
        /// midnight on 1 January of year 1. Example: 1901-03-04 is kept, while 1900-12-31 and
        /// 1850-06-01 both become DateTime(0).
        /// </summary>
        private DateTime FixDateForCom(DateTime date)
        {
            return date.Year > 1900 ? date : new DateTime(0);
        }

        /// <summary>
        /// Maps a CDR mode or image source number to a host category; only the listed values are
        /// known and anything else throws. Example: 30 and 50 both give Panorex, while 20 throws
        /// with the message Unknown mode: 20.
        /// </summary>
        private AssetCategory GetCategoryFromMode(int mode)
        {
            switch (mode)
            {
                case 0:
                    return AssetCategory.Radiograph;
                case 10:
                    return AssetCategory.IntraOralCamera;
                case 30:
                case 50:
                    return AssetCategory.Panorex;
                case -1:
                case 40:
                    return AssetCategory.Other;
                default:
                    throw new Exception($"Unknown mode: {mode}");
            }
        }

        /// <summary>
        /// Splits a comma-separated list of anatomic codes and maps each code through CodeToTooth
        /// in order; null or empty input gives an empty array. Codes are matched exactly, with no
        /// trimming. Example: "T-54280,T-54290" yields 11 and 21.
        /// </summary>
        private int[] GetTeethFromAnatomicStructure(string anatomicStructure)
        {
            if (string.IsNullOrEmpty(anatomicStructure)) return new int[0];
            var anatomicStructures = anatomicStructure.Split(',');
            return anatomicStructures.Select(CodeToTooth).ToArray();
        }

        /// <summary>
        /// Table lookup from code string to tooth number. Any code not listed throws, which turns a
        /// metadata request into MetadataError.
        /// </summary>
        private static int CodeToTooth(string code)
        {
            // SNOMED codes for individual teeth
            switch (code)
            {
                // Maxillary
                case "T-54210": return 18;
                case "T-54220": return 17;
                case "T-54230": return 16;
                case "T-54240": return 15;
                case "T-54250": return 14;
                case "T-54260": return 13;
                case "T-54270": return 12;
                case "T-54280": return 11;
                case "T-54290": return 21;
                case "T-54300": return 22;
                case "T-54310": return 23;
                case "T-54320": return 24;
                case "T-54330": return 25;
                case "T-54340": return 26;
                case "T-54350": return 27;
                case "T-54360": return 28;
                // Mandibular
                case "T-54370": return 38;
                case "T-54380": return 37;
                case "T-54390": return 36;
                case "T-54400": return 35;
                case "T-54410": return 34;
                case "T-54420": return 33;
                case "T-54430": return 32;
                case "T-54440": return 31;
                case "T-54450": return 41;
                case "T-54460": return 42;
                case "T-54470": return 43;
                case "T-54480": return 44;
                case "T-54490": return 45;
                case "T-54500": return 46;
                case "T-54510": return 47;
                case "T-54520": return 48;
                // Deciduous Maxillary Right
                case "T-54610": return 51;
                case "T-54620": return 52;
                case "T-54630": return 53;
                case "T-54640": return 54;
                case "T-54650": return 55;
                // Deciduous Maxillary Left
                case "T-54660": return 61;
                case "T-54670": return 62;
                case "T-54680": return 63;
                case "T-54690": return 64;
                case "T-54700": return 65;
                // Deciduous Mandibular Left
                case "T-54760": return 71;
                case "T-54770": return 72;
                case "T-54780": return 73;
                case "T-54790": return 74;
                case "T-54800": return 75;
                // Deciduous Mandibular Right
                case "T-54710": return 81;
                case "T-54720": return 82;
                case "T-54730": return 83;
                case "T-54740": return 84;
                case "T-54750": return 85;
                default:
                    throw new Exception("Unknown snm3 code: " + code);
            }
        }

        /// <summary>
        /// Draws every view set item onto a 1024x768 24-bit canvas. An item whose image UID
        /// resolves to exactly one loadable image for _cdrPatient has that image fitted into its
        /// rectangle, and the rectangle is recorded. An item without an image UID gets a white
        /// 4-pixel outline and no recorded rectangle. assetRects therefore lists only drawn images,
        /// in view-set order.
        /// </summary>
        private Bitmap GenerateViewSetThumbnail(ICDRViewSet viewSet, ICDRDataQuery cdrDataQuery, out Rectangle[] assetRects)
        {
            var compositeImage = new Bitmap(1024, 768, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            ICDRViewSetItem[] viewSetItems = null;
            try
            {
                var viewSetCount = viewSet.Count;
                Logger.LogInfo($"Retrieving {viewSetCount} viewSet items.");
                viewSetItems = new ICDRViewSetItem[viewSetCount];
                for (var viewSetIndex = 1; viewSetIndex <= viewSetCount; viewSetIndex++)
                {
                    viewSetItems[viewSetIndex-1] = viewSet[viewSetIndex];
                }
                var rectList = new List<Rectangle>();
                using (Graphics compositeGraphics = Graphics.FromImage(compositeImage))
                using (Pen blankPen = new Pen(Color.White, 4))
                {
                    foreach (var viewSetItem in viewSetItems)
                    {
                        // The item's view rectangle is moved up by 130 and shortened by the
                        // caption height. Example: left 10, top 200, width 300, height 250 and
                        // caption 20 give Rectangle(10, 70, 300, 230).
                        var viewRect = new Rectangle((int) viewSetItem.ViewRectLeft, viewSetItem.ViewRectTop - 130,
                            (int) viewSetItem.ViewRectWidth, viewSetItem.ViewRectHeight - viewSetItem.CaptionHeight);
                        if (!string.IsNullOrEmpty(viewSetItem.ImageUID))
                        {
                            // The caller's query is cleared and reused here, so it still holds
                            // this item's image criterion when the method returns.
                            cdrDataQuery.Clear();
                            cdrDataQuery.Image_UID = viewSetItem.ImageUID;

                            var imageCount = cdrDataQuery.DoQueryWithPatient(_cdrPatient, SEARCH_LEVEL.SEARCH_LEVEL_IMAGE);
                            Logger.LogInfo(
                                $"{imageCount} images retrieved for image: {viewSetItem.ImageUID}");
                            if (imageCount == 1)
                            {
                                ICDRImage viewSetItemImage = null;
                                try
                                {
                                    viewSetItemImage = (ICDRImage) cdrDataQuery.GetData(1);
                                    var imageLoadSuccess = viewSetItemImage.LoadImageData();
                                    Logger.LogInfo(
                                        $"{viewSetItem.ImageUID} image data loaded successfully: {imageLoadSuccess}");
                                    if (!imageLoadSuccess)
                                    {
                                        Logger.LogInfo("Skipping unavailable image.");
                                        continue;
                                    }

                                    // The preview bitmap is disposed straight after drawing, since
                                    // only the composite is returned.
                                    using (Bitmap viewSetItemBitmap = ProcessCdrImage(viewSetItemImage, true))
                                    {
                                        PaintUtility.DrawBitmapInsideRectangle(compositeGraphics, viewSetItemBitmap, viewRect, false);
                                    }

                                    rectList.Add(viewRect);
                                }
                                finally
                                {
                                    if (viewSetItemImage != null)
                                    {
                                        Marshal.ReleaseComObject(viewSetItemImage);
                                    }
                                }
                            }
                            else
                            {
                                Logger.LogInfo("Skipping missing image.");
                            }
                        }
                        else
                        {
                            compositeGraphics.DrawRectangle(blankPen, viewRect);
                        }
                    }
                }

                assetRects = rectList.ToArray();
            }
            finally
            {
                // Items are released whether drawing finished or threw.
                if(viewSetItems != null)
                {
                    foreach (var viewSetItem in viewSetItems)
                    {
                        Marshal.ReleaseComObject(viewSetItem);
                    }
                }
            }

            return compositeImage;
        }

        /// <summary>
        /// Turns a CDR image into a bitmap. With an exam document it exports the image to a temp
        /// file named after its UID with a .bmp extension, loads it and deletes the file, returning
        /// null when the export reports failure. Without one it replays the change list through
        /// ProcessChangeList. Exceptions are logged as warnings and rethrown unchanged.
        /// </summary>
        private Bitmap ProcessCdrImage(ICDRImage image, bool isPreview)
        {
            Bitmap returnImage = null;
            try
            {
                if (_cdrExamDocument == null)
                {
                    returnImage = ProcessChangeList(image, isPreview);
                }
                else
                {
                    var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), image.UID + ".bmp");
                    var exportSuccess = _cdrExamDocument.ExportImage(image, path, 2);
                    Logger.LogInfo($"{image.UID} image exported successfully: {exportSuccess}");
                    if (exportSuccess)
                    {
                        returnImage = BitmapUtility.LoadBitmapFromFile(path);
                        File.Delete(path);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarning(_cdrExamDocument == null ? "Error processing change list." : "Error exporting image.");
                Logger.LogWarning(ex);
                throw;
            }
            return returnImage;
        }

        /// <summary>
        /// Rebuilds the displayed image by replaying its change list on the COM image itself, so
        /// the image is changed in place. Processing ops run as they occur, but orientation is only
        /// collected and applied after the loop, and contrast and brightness are applied to the
        /// copied output bitmap. Previews skip Maximus, sharpening, spot removal and Revealer.
        /// </summary>
        private Bitmap ProcessChangeList(ICDRImage image, bool isPreview)
        {
            var rotation = 0;
            var flip_LR = false;
            var flip_UD = false;
            // These neutral values equal ContrastBrightnessCommand's NeutralContrast and
            // NeutralBrightness, so an image with no contrast changes skips the lookup pass.
            var contrastLevel = 256;
            var brightnessLevel = 0;
            ICDRImageProcessor manualProcessor = new CDRImageProcessorClass();
            ICDRChangeList changeList = null;
            try
            {
                changeList = image.GetChangeList();
                if (!isPreview)
                {
                    // Maximus runs before the change list is replayed, and only for diagnostics
                    // when the processor reports it available for this image.
                    if (manualProcessor.IsProcessusMaximusAvailable(image))
                    {
                        Logger.LogInfo("Applying Maximus.");
                        var maximusXml = GetMaximusXml();
                        object viewset;
                        // maximusXml is passed by ref, so the failure log shows its value as it
                        // stands after the call.
                        if (manualProcessor.ProcessusMaximus(image, out viewset, ref maximusXml))
                        {
                            var imageList = (ICDRImageList) viewset;
                            try
                            {
                                // The entry at index 3 of the returned list is copied into image,
                                // so the steps that follow work on it.
                                image.CopyFrom(imageList[3], 0);
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(imageList);
                            }
                        }
                        else
                        {
                            Logger.LogError("Maximus processing failure with requested xml: " + maximusXml);
                        }
                    }
                }

                for (var changeIndex = 1; changeIndex <= changeList.Count; changeIndex++)
                {
                    ICDRChangeItem changeItem = null;
                    try
                    {
                        changeItem = changeList[changeIndex];
                        // Item data arrives as a COM array and is copied into a byte array so its
                        // length can be checked against DataLength before it is marshalled into a
                        // struct.
                        object itemData = changeItem.GetData();
                        byte[] itemBytes = null;
                        if (itemData != null)
                        {
                            var dataArray = (Array) itemData;
                            itemBytes = new byte[dataArray.Length];
                            dataArray.CopyTo(itemBytes, 0);
                        }

                        // Op values without a case here, such as zoom or colorize, fall through
                        // and are ignored.
                        switch ((PROCESS_OP) changeItem.ChangeOp)
                        {
                            case PROCESS_OP.POSITIVE_OP:
                                manualProcessor.Invert(image);
                                break;
                            case PROCESS_OP.SHARPEN_OP:
                                if (!isPreview)
                                    manualProcessor.Sharpen(image);
                                break;
                            case PROCESS_OP.SPOT_REMOVE_OP:
                                if (!isPreview)
                                    manualProcessor.SpotRemover(image);
                                break;
                            case PROCESS_OP.EQUALIZE_OP:
                                manualProcessor.Equalize(image);
                                break;
                            case PROCESS_OP.EMBOSS_OP:
                                manualProcessor.Emboss(image);
                                break;
                            // A reset discards earlier rotations and flips; ops later in the list
                            // still count.
                            case PROCESS_OP.REORIENT_NORMAL_OP:
                                rotation = 0;
                                flip_LR = false;
                                flip_UD = false;
                                break;
                            // Flips toggle, so two left-right flips cancel each other out.
                            case PROCESS_OP.FLIP_LEFT_RIGHT_OP:
                                flip_LR = !flip_LR;
                                break;
                            case PROCESS_OP.FLIP_UP_DOWN_OP:
                                flip_UD = !flip_UD;
                                break;
                            // Rotations add up in degrees and are reduced after the loop.
                            case PROCESS_OP.ROTATE_180_OP:
                                rotation += 180;
                                break;
                            case PROCESS_OP.ROTATE_270_OP:
                                rotation += 270;
                                break;
                            case PROCESS_OP.ROTATE_90_OP:
                                rotation += 90;
                                break;
                            case PROCESS_OP.CONTRAST_BRIGHTNESS_OP:
                                // The data is parsed only when its length matches DataLength.
                                // Example: cpos 300 and bpos 10 give contrastLevel 300 and
                                // brightnessLevel round((256 - 300) / 2 - 10), which is -32. A
                                // later op of this kind replaces both values.
                                if (itemBytes != null && changeItem.DataLength == itemBytes.Length)
                                {
                                    var cbData = new CONTRAST_BRIGHTNESS_DATA();
                                    var numBytes = Marshal.SizeOf(cbData);
                                    var ptrByte = Marshal.AllocHGlobal(numBytes);
                                    // Exactly SizeOf(CONTRAST_BRIGHTNESS_DATA) bytes are copied
                                    // into unmanaged memory and read back as the struct, so the
                                    // struct's field layout must match the change item's data.
                                    Marshal.Copy(itemBytes, 0, ptrByte, numBytes);
                                    cbData = (CONTRAST_BRIGHTNESS_DATA) Marshal.PtrToStructure(
                                        ptrByte, cbData.GetType());
                                    Marshal.FreeHGlobal(ptrByte);

                                    contrastLevel = cbData.cpos;
                                    brightnessLevel = (int) Math.Round((256 - cbData.cpos) / 2d - cbData.bpos);
                                }

                                break;
                            case PROCESS_OP.MAX_CONTRAST_OP:
                                manualProcessor.MaxContrast(image);
                                break;
                            case PROCESS_OP.CONTRAST_BRIGHTNESS_NORMAL_OP:
                                contrastLevel = 256;
                                brightnessLevel = 0;
                                break;
                            case PROCESS_OP.REVEALER_OP:
                                // Revealer parameters are marshalled the same way and applied at
                                // once, for diagnostics only.
                                if (!isPreview && itemBytes != null && changeItem.DataLength == itemBytes.Length)
                                {
                                    var revParam = new REVEALER_PARAMS();
                                    var numBytes = Marshal.SizeOf(revParam);
                                    var ptrByte = Marshal.AllocHGlobal(numBytes);
                                    Marshal.Copy(itemBytes, 0, ptrByte, numBytes);
                                    revParam = (REVEALER_PARAMS) Marshal.PtrToStructure(ptrByte,
                                        revParam.GetType());
                                    Marshal.FreeHGlobal(ptrByte);
                                    manualProcessor.Revealer(image, revParam);
                                }

                                break;
                        }
                    }
                    finally
                    {
                        if (changeItem != null)
                        {
                            Marshal.ReleaseComObject(changeItem);
                        }
                    }
                }

                // Brings the total rotation down to at most 360. Example: 90, 270 and 180 add up
                // to 540, which becomes 180 and calls Rotate180. A total of 360 matches no case
                // and leaves the image unrotated, as 0 does.
                while (rotation > 360)
                {
                    rotation -= 360;
                }

                switch (rotation)
                {
                    case 90: manualProcessor.Rotate90(image); break;
                    case 180: manualProcessor.Rotate180(image); break;
                    case 270: manualProcessor.Rotate270(image); break;
                }

                // Flips are applied after rotation, left-right first and then up-down.
                if (flip_LR)
                    manualProcessor.FlipLeftRight(image);
                if (flip_UD)
                    manualProcessor.FlipUpDown(image);
            }
            finally
            {
                if (changeList != null)
                {
                    Marshal.ReleaseComObject(changeList);
                }
                // Both COM objects are released before the picture is read, even when an op
                // throws.
                Marshal.ReleaseComObject(manualProcessor);
            }

            Bitmap outBitmap;
            // The HBITMAP behind the image's picture is wrapped, and the result of CopyBitmap is
            // kept because imageBitmap is disposed when the using block ends.
            using (var imageBitmap = Bitmap.FromHbitmap(new IntPtr(image.Picture.Handle)))
            {
                outBitmap = BitmapUtility.CopyBitmap(imageBitmap);
            }

            // This pass is skipped at neutral values. Out-of-range values, such as a cpos above
            // 512 or a brightness below -255, make CalculateLookupTable throw ArgumentException.
            if (contrastLevel != ContrastBrightnessCommand.NeutralContrast ||
                brightnessLevel != ContrastBrightnessCommand.NeutralBrightness)
                ContrastBrightnessCommand.Apply(outBitmap, contrastLevel, brightnessLevel);
            return outBitmap;
        }

        /// <summary>
        /// Returns the cached Maximus XML and builds it on first use. It reads CDRSettings.xml
        /// under the common application data folder for the image path and the last user and task.
        /// It then takes that user's task profile from MaximusUserProfiles.xml when the file
        /// exists, or a fixed default for the task otherwise. Any failure is logged and leaves the
        /// default cached, and that value is reused until RequestMetadata clears the cache.
        /// </summary>
        string GetMaximusXml()
        {
            if (_maximusXml != string.Empty)
                return _maximusXml;
            //sets defaults. If we can't determine otherwise, we default to these.
            _maximusXml = "<ProcessusMaximus mappingName='Endodontic' blendingWeight='0.4' />";
            try
            {
                var cdrConfig = XElement.Parse(
                    File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                        "Schick Technologies\\CDR\\CDRSettings.xml")));
                // First throws InvalidOperationException when nothing matches, and a missing name
                // attribute causes a NullReferenceException; both are caught below and the default
                // is kept.
                var imagePath = cdrConfig.Descendants("category").First(el => el.Attribute("name").Value == "Software\\Schick Technologies, Inc.\\CDRDataDB\\Database")
                    .Descendants("setting").First(el => el.Attribute("name").Value == "ImagePath")
                    .Attribute("value").Value;
                var zoomCategory = cdrConfig.Descendants("category").First(el => el.Attribute("name").Value == "Software\\Schick Technologies, Inc.\\CDR\\ZoomControlWPF");
                var user = zoomCategory.Descendants("setting").First(el => el.Attribute("name").Value == "LastUser")
                    .Attribute("value").Value;
                var task = zoomCategory.Descendants("setting").First(el => el.Attribute("name").Value == "LastTask")
                .Attribute("value").Value;

                var maximusPath = Path.Combine(imagePath, "MaximusUserProfiles.xml");
                if (File.Exists(maximusPath))
                {
                    var maximusConfig = XElement.Parse(File.ReadAllText(maximusPath));
                    var taskProfile = maximusConfig
                        .Descendants("User").First(el => el.Attribute("name").Value == user)
                        .Descendants("Task").First(el => el.Attribute("name").Value == task);

                    // Only the first Map and the first Sharpen under the matched task are used, as
                    // mappingName and blendingWeight.
                    var mappingName = taskProfile.Descendants("Map").First().Value;
                    var blendingWeight = taskProfile.Descendants("Sharpen").First().Value;

                    _maximusXml = $"<ProcessusMaximus mappingName='{mappingName}' blendingWeight='{blendingWeight}' />";
                }
                else
                {
                    //if the maximus config file doesn't exist, we use the defaults for the last task
                    switch (task)
                    {
                        // A task not listed in this switch keeps the Endodontic default set above.
                        case "Endodontic":
                            _maximusXml = "<ProcessusMaximus mappingName='Endodontic' blendingWeight='0.4' />";
                            break;
                        case "Periodontic":
                            _maximusXml = "<ProcessusMaximus mappingName='Periodontic' blendingWeight='0.35' />";
                            break;
                        case "General Dentistry":
                            _maximusXml = "<ProcessusMaximus mappingName='General' blendingWeight='0.35' />";
                            break;
                        case "Restorative":
                            _maximusXml = "<ProcessusMaximus mappingName='Restorative' blendingWeight='0.5' />";
                            break;
                    }

                }

            }
            catch(Exception ex)
            {
                Logger.LogError("Could not retrieve maximus processing values. Using defaults.");
                Logger.LogError(ex);
            }

            return _maximusXml;
        }

        #endregion

        /// <summary>
        /// Applies contrast and brightness through a 256-entry lookup table. Contrast is a multiple
        /// of 256, where 256 leaves values unchanged, and brightness is added after it.
        /// </summary>
        private static class ContrastBrightnessCommand
        {
            public const int MinContrast = 0;
            public const int NeutralContrast = 256;
            public const int MaxContrast = 512;
            public const int MinBrightness = -255;
            public const int NeutralBrightness = 0;
            public const int MaxBrightness = 255;

            /// <summary>
            /// Runs the table over each byte of every row, including each colour channel and any
            /// stride padding, and treats every byte as an 8-bit value whatever the pixel format.
            /// The project must allow unsafe code.
            /// </summary>
            public static void Apply(Bitmap bitmap, int contrastAmount, int brightnessAmount)
            {
                var lookupTable = CalculateLookupTable(contrastAmount, brightnessAmount);

                var rect = new Rectangle(Point.Empty, bitmap.Size);
                var data = bitmap.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, bitmap.PixelFormat);

                unsafe
                {
                    var p = (byte*)(void*)data.Scan0;
                    for (var y = 0; y < data.Height; y++)
                    {
                        for (var x = 0; x < data.Stride; x++)
                        {
                            p[x] = lookupTable[p[x]];
                        }

                        // Advancing by Stride moves p to the start of the next row, while the
                        // inner loop indexes bytes within the current row.
                        p += data.Stride;
                    }
                }

                bitmap.UnlockBits(data);
            }

            /// <summary>
            /// Maps each value i to i * contrastAmount / 256 + brightnessAmount, clamped to 0
            /// through 255 and truncated to a byte. Example: with contrast 300 and brightness -32,
            /// 100 becomes 117.19 - 32 = 85.19, stored as 85, and 250 becomes 260.97, clamped to
            /// 255.
            /// </summary>
            private static byte[] CalculateLookupTable(int contrastAmount, int brightnessAmount)
            {
                if (contrastAmount < MinContrast || contrastAmount > MaxContrast) throw new ArgumentException();
                if (brightnessAmount < MinBrightness || brightnessAmount > MaxBrightness) throw new ArgumentException();

                var contrast = contrastAmount / 256d;

                // NeutralContrast also serves as the table size, with one entry for each byte
                // value.
                var result = new byte[NeutralContrast];
                for (var i = 0; i < NeutralContrast; i++)
                {
                    var temp = i * contrast + brightnessAmount;
                    result[i] = (byte)Math.Max(0, Math.Min(255, temp));
                }

                return result;
            }
        }

        /// <summary>
        /// ChangeOp codes found in CDR change lists. Members without a value count up from the last
        /// explicit one, as the binary comments show, and ProcessChangeList handles only some of
        /// them.
        /// </summary>
        private enum PROCESS_OP
        {
            POSITIVE_OP = 11,			// 0000 1011
            SHARPEN_OP,					// 0000 1100
            SPOT_REMOVE_OP,				// 0000 1101
            EQUALIZE_OP,				// 0000 1110
            EMBOSS_OP,					// 0000 1111
            REORIENT_NORMAL_OP = 0x14,	// 0001 0100
            FLIP_LEFT_RIGHT_OP,			// 0001 0101
            FLIP_UP_DOWN_OP,			// 0001 0110
            ROTATE_180_OP,				// 0001 0111
            ROTATE_270_OP,				// 0001 1000
            ROTATE_90_OP,				// 0001 1001
            CONTRAST_BRIGHTNESS_OP = 30,// 0001 1110
            MAX_CONTRAST_OP,			// 0001 1111
            CONTRAST_BRIGHTNESS_NORMAL_OP,//0010 0000
            REVEALER_OP = 40,			// 0010 1000
            SUBTRACT_IMAGE_OP,			// 0010 1001
            STRETCH_OR_SHRINK_OP,		// 0010 1010
            PERFECT_SHOT_OP,			// 0010 1011
            CONTRAST_UP = 50,			// 0011 0010
            CONTRAST_DOWN,				// 0011 0011
            BRIGHTNESS_UP,				// 0011 0100
            BRIGHTNESS_DOWN,			// 0011 0101
            COLORIZE = 60,				// 0011 1100
            UNDO_COLORIZE,				// 0011 1101
            COLORIZE_OP,				// 0011 1110
            FLASHLIGHT_OP = 70,			// 0100 0110
            FLASHLIGHT_DOUBLE_OP,		// 0100 0111
            FLASHLIGHT_HALVE_OP,		// 0100 1000
            FLASHLIGHT_SUSPEND_OP,		// 0100 1001
            ZOOM_MODE_OP = 80,			// 0101 0000
            ZOOM_IN_TWICE_OP,			// 0101 0001
            ZOOM_OUT_TWICE_OP,			// 0101 0010
            ZOOM_WINDOW_MODE_OP,		// 0101 0011
            REFRESH_OP = 90				// 0101 1010
        };

        /// <summary>
        /// Layout of the data carried by a CONTRAST_BRIGHTNESS_OP item. Field order and sizes
        /// decide what Marshal.PtrToStructure reads, so they must not be reordered, and the Boolean
        /// field marshals as a 4-byte value by default. Only cpos and bpos are read.
        /// </summary>
        private struct CONTRAST_BRIGHTNESS_DATA
        {
            public Int16 lowThresh;
            public Int16 highThresh;
            public Int32 cpos;
            public Int32 bpos;
            public Boolean reset;
        };
    }
}
