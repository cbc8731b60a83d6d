/*
 * Connects the host application to Safecom images through the static SafecomHelper methods,
 * keeping the patient from SelectPatient and reading it while metadata, preview and diagnostic
 * requests run. Each of those three requests owns a CancellationTokenSource that stays non-null
 * while it runs, so a second call of the same kind throws. The work runs on Task.Run and hands
 * each item back through Progress<T>. A continuation on the caller's synchronization context then
 * disposes and clears the source and raises the matching Complete or Cancelled event. Because of
 * that continuation, the request methods must be called on a thread that has a synchronization
 * context. Asset load, acquisition and integration go straight to SafecomHelper and raise no
 * events.
 */
using Automator.Connector;
using Automator.SafecomConnector.SafecomHelper;
using Automator.Utility;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Automator.SafecomConnector {
  public class Connector : IConnector {
    /// <summary>
    /// Set by SelectPatient and cleared by ClearPatient. The background loops read this field on
    /// each helper call rather than capturing it when the request starts, so a patient change
    /// during a request reaches the items that are still to come.
    /// </summary>
    Patient _patient = null;

    /// <summary>
    /// Each source doubles as the busy flag for its request kind. It is created by the Request
    /// method and disposed and set back to null only in that request's continuation.
    /// </summary>
    CancellationTokenSource _requestMetadataCts = null;
    CancellationTokenSource _requestPreviewsCts = null;
    CancellationTokenSource _requestDiagnosticsCts = null;

    public Connector() {
      ConfigureLogging();
    }

    /// <summary>
    /// Loggers are added only when EnableLogging is set and a logger with the same name is not yet
    /// registered on the static Logger. A second Connector therefore does not add duplicate output.
    /// The rolling file logger starts a new file for each date in the user's app-data folder.
    /// </summary>
    void ConfigureLogging() {
      string iniSettingsAppDataPath = IniSettingsUtility.UserAppDataPath;

      if (ConnectorSettings.EnableLogging) {
        if (Logger.FindLogger("TraceLogger") == null)
          Logger.AddLogger("TraceLogger", new BitFactory.Logging.TraceLogger());

        if (Logger.FindLogger("RollingFileLogger") == null) {

          Logger.AddLogger("RollingFileLogger",
            new BitFactory.Logging.RollingFileLogger(
              new BitFactory.Logging.RollingFileLogger.RollOverDateStrategy(
                Path.Combine(iniSettingsAppDataPath, "Safecom_Connector_{timestamp:yyyy_MM_dd}.txt"))));
        }
      }

      Logger.Application = "Safecom Connector";
      Logger.LogInfo($"Assembly load. Version: {System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString()}");
      Logger.LogInfo("Operating system version string: " + Environment.OSVersion.VersionString);

      //Delete old log files
      try {
        // Deletion goes by creation time. A file created 30.0 days ago is removed, while one
        // created 29.9 days ago stays. A failure on any file stops the sweep and is only logged,
        // so construction still succeeds.
        foreach (string logfilePath in Directory.GetFiles(iniSettingsAppDataPath, "Safecom_Connector_*.txt").Where(logfilePath => (DateTime.Now - File.GetCreationTime(logfilePath)).TotalDays >= 30)) {
          File.Delete(logfilePath);
        }
      } catch (Exception ex) {
        Logger.LogError(ex);
      }
    }

    /// <summary>
    /// Static, so every Connector instance shares one logger set; the FindLogger checks above rely
    /// on this.
    /// </summary>
    public static readonly BitFactory.Logging.CompositeLogger Logger = new BitFactory.Logging.CompositeLogger();

    public string Guid {
      get { return "7d3aa07a-a01f-45ff-a62b-8d3d008e05ce"; }
    }

    public string ShortName {
      get { return "Safecom"; }
    }

    public string LongName {
      get { return "Safecom Image"; }
    }

    public System.Drawing.Bitmap ToolbarIcon {
      get { return Properties.Resources.Safecom; }
    }

    /// <summary>
    /// These are the same four categories that the RequestAcquisition switch maps to a capture
    /// type.
    /// </summary>
    public AssetCategory[] AcquisitionCapabilities {
      get { return new AssetCategory[] { AssetCategory.Intraoral, AssetCategory.IntraOralCamera, AssetCategory.Panoramic, AssetCategory.ExtraoralColor }; }
    }

    public void SetLicensingInformation(string additionalInfo) {
      // No Additional licensing required to run the connector.
    }

    public void SelectPatient(Patient patient) {
      Logger.LogInfo($"SelectPatient. Id: {patient.Guid}");

      _patient = patient;
    }

    public void ClearPatient() {
      Logger.LogInfo("ClearPatient.");

      _patient = null;
    }

    public void RequestMetadata() {
      Logger.LogInfo("RequestMetadata.");

      if (_requestMetadataCts != null) {
        Logger.LogWarning($"Metadata cancellation token exists.");
        throw new Exception("Metadata request is already in progress.");
      }

      _requestMetadataCts = new CancellationTokenSource();

      // Progress<T> captures the synchronization context of the calling thread here, so
      // MetadataReady and MetadataError are raised there and not on the worker thread.
      IProgress<AssetMetadata> metadataReadyProgress = new Progress<AssetMetadata>((asset) => {
        Logger.LogInfo("MetadataReady.");
        MetadataReady?.Invoke(this, asset);
      });

      IProgress<Exception> metadataErrorProgress = new Progress<Exception>((ex) => {
        Logger.LogError("MetadataError.");
        Logger.LogError(ex);
        MetadataError?.Invoke(this, ex);
      });

      // Passing the token to Task.Run lets a cancel that happens before the task starts end it as
      // Canceled without running the loop.
      Task.Run(() => {
        // Each thumbnail file name serves as the asset guid for the rest of the loop and in the
        // AssetMetadata that is reported.
        string[] guids = SafecomHelper.SafecomHelper.GetPatientThumbFiles(_patient);

        foreach (string guid in guids) {
          try {
            String[] assetGuids = SafecomHelper.SafecomHelper.GetViewsetAssetGuids(_patient, guid);

            // A null result marks a single image. Any non-null array, even an empty one, is
            // treated as a viewset.
            bool isAssetViewset = assetGuids != null;

            AssetCategory[] categories;
            int[] toothNumbers = new int[0];
            bool isDiagnosticAvailable = false;

            DateTime acquiredDate = SafecomHelper.SafecomHelper.GetAcquisitionDate(guid);

            if (isAssetViewset) {
              // Replaces each viewset member with the spelling found in the thumbnail list,
              // matched ignoring case. For example, "a.JPG" becomes "a.jpg" when that is the
              // listed file, and a name with no match stays as it is.
              for (int i = 0; i < assetGuids.Length; i++) {
                String viewsetGuid = assetGuids[i];

                String actualGuid = guids.FirstOrDefault(file => file.Equals(viewsetGuid, StringComparison.InvariantCultureIgnoreCase));

                if (!String.IsNullOrEmpty(actualGuid)) {
                  assetGuids[i] = actualGuid;
                }
              }

              // Collects the members' categories with no duplicates, in first-seen order. Members
              // Intraoral, Intraoral, Panoramic give [Intraoral, Panoramic].
              List<AssetCategory> filterCategories = new List<AssetCategory>();
              foreach (var viewsetGuid in assetGuids) {
                var cat = SafecomHelper.SafecomHelper.GetAssetCategory(viewsetGuid);

                if (!filterCategories.Contains(cat))
                  filterCategories.Add(cat);
              }
              categories = filterCategories.ToArray();
            } else {
              categories = new AssetCategory[] { SafecomHelper.SafecomHelper.GetAssetCategory(guid) };

              toothNumbers = SafecomHelper.SafecomHelper.GetToothNumbers(guid);

              // A camera image with no tooth numbers is reported as extraoral color instead.
              if (categories[0] == AssetCategory.IntraOralCamera && toothNumbers.Length == 0) {
                categories[0] = AssetCategory.ExtraoralColor;
              }

              isDiagnosticAvailable = SafecomHelper.SafecomHelper.IsDiagnosticAvailable(guid);
            }

            AssetMetadata assetMetadata = new AssetMetadata {
              Guid = guid,
              Categories = categories,
              AcquisitionDate = acquiredDate,
              ToothNumbers = toothNumbers,
              IsAssetViewset = isAssetViewset,
              AssetGuids = assetGuids,
              IsDiagnosticAvailable = isDiagnosticAvailable,
              DiagnosticFormat = isDiagnosticAvailable ? DataFormat.Jpg : DataFormat.None,
            };

            metadataReadyProgress.Report(assetMetadata);
          } catch (Exception ex) {
            // A failure on one item is reported and the loop carries on with the next guid.
            Logger.LogError("Error retrieving Safecom metadata: " + guid + ".");
            Logger.LogError(ex);
            metadataErrorProgress.Report(ex);
          }

          // This check sits outside the try, so the OperationCanceledException is not caught.
          // Because it carries the token given to Task.Run, the task ends Canceled rather than
          // Faulted.
          _requestMetadataCts.Token.ThrowIfCancellationRequested();
        }
      }, _requestMetadataCts.Token).ContinueWith(task => {
        // Runs after every outcome. Clearing the field is what allows the next RequestMetadata
        // call.
        _requestMetadataCts.Dispose();
        _requestMetadataCts = null;

        // A faulted task raises MetadataError and then also MetadataComplete, because only a
        // canceled task takes the other branch.
        if (task.IsFaulted) {
          Logger.LogInfo("MetadataError.");
          Logger.LogError(task.Exception);
          MetadataError?.Invoke(this, task.Exception);
        }

        if (task.IsCanceled) {
          Logger.LogInfo("MetadataCancelled.");
          MetadataCancelled?.Invoke(this, EventArgs.Empty);
        } else {
          Logger.LogInfo("MetadataComplete.");
          MetadataComplete?.Invoke(this, EventArgs.Empty);
        }
      }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    public void CancelMetadataRequest() {
      Logger.LogInfo("CancelMetadataRequest.");

      // Only signals the token. The loop stops after the item it is working on, and
      // MetadataCancelled comes later from the continuation; with no request running this does
      // nothing.
      _requestMetadataCts?.Cancel();
    }

    public event EventHandler<AssetMetadata> MetadataReady;
    public event EventHandler<Exception> MetadataError;
    public event EventHandler MetadataComplete;
    public event EventHandler MetadataCancelled;

    /// <summary>
    /// Follows the same request pattern as RequestMetadata. It loads each thumbnail from the
    /// patient's thumbs folder together with its asset rectangles and template size.
    /// </summary>
    public void RequestPreviews(string[] guids) {
      Logger.LogInfo($"RequestPreviews. Length: {guids.Length}");

      if (_requestPreviewsCts != null) {
        Logger.LogWarning($"Request previews token exists.");
        throw new Exception("Preview request is already in progress.");
      }

      _requestPreviewsCts = new CancellationTokenSource();

      IProgress<AssetPreview> previewReadyProgress = new Progress<AssetPreview>((preview) => {
        Logger.LogInfo("PreviewReady.");
        PreviewReady?.Invoke(this, preview);
      });

      IProgress<Exception> previewErrorProgress = new Progress<Exception>((ex) => {
        Logger.LogError("PreviewError.");
        Logger.LogError(ex);
        PreviewError?.Invoke(this, ex);
      });

      Task.Run(() => {
        string folder = SafecomHelper.SafecomHelper.GetPatientThumbsFolder(_patient);

        foreach (string guid in guids) {
          try {
            string filePath = Path.Combine(folder, guid);
            previewReadyProgress.Report(new AssetPreview {
              Guid = guid,
              PreviewImage = BitmapUtility.LoadBitmapFromFile(filePath),
              AssetRects = SafecomHelper.SafecomHelper.GetAssetRectangles(_patient, guid),
              ViewsetSize = SafecomHelper.SafecomHelper.GetTemplateSize(_patient, guid)
            });
            // Cancellation is checked after the preview is reported, so the item in progress is
            // still delivered.
            _requestPreviewsCts.Token.ThrowIfCancellationRequested();
          } catch (OperationCanceledException) {
            throw;
          } catch (Exception ex) {
            Logger.LogError("Error retrieving preview: " + guid);
            previewErrorProgress.Report(ex);
          }
        }
      }, _requestPreviewsCts.Token).ContinueWith(task => {
        _requestPreviewsCts.Dispose();
        _requestPreviewsCts = null;

        // As with metadata, a faulted task raises PreviewError followed by PreviewsComplete.
        if (task.IsFaulted) {
          Logger.LogInfo("PreviewError.");
          Logger.LogError(task.Exception);
          PreviewError?.Invoke(this, task.Exception);
        }

        if (task.IsCanceled) {
          Logger.LogInfo("PreviewsCancelled.");
          PreviewsCancelled?.Invoke(this, EventArgs.Empty);
        } else {
          Logger.LogInfo("PreviewsComplete.");
          PreviewsComplete?.Invoke(this, EventArgs.Empty);
        }

      }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    public void CancelPreviewsRequest() {
      Logger.LogInfo("CancelPreviewsRequest.");

      _requestPreviewsCts?.Cancel();
    }

    public event EventHandler<AssetPreview> PreviewReady;
    public event EventHandler<Exception> PreviewError;
    public event EventHandler PreviewsComplete;
    public event EventHandler PreviewsCancelled;

    /// <summary>
    /// Works like RequestPreviews, but it loads full images from the patient's images folder
    /// instead of thumbnails.
    /// </summary>
    public void RequestDiagnostics(string[] guids, bool includeAIDiagnostics) {
      Logger.LogInfo($"RequestDiagnostics. Length: {guids.Length}");

      if (_requestDiagnosticsCts != null) {
        Logger.LogWarning($"Request diagnostics token exists.");
        throw new Exception("Diagnostic request is already in progress.");
      }

      _requestDiagnosticsCts = new CancellationTokenSource();

      IProgress<AssetDiagnostic> diagnosticReadyProgress = new Progress<AssetDiagnostic>((diagnostic) => {
        Logger.LogInfo("DiagnosticReady");
        DiagnosticReady?.Invoke(this, diagnostic);
      });

      IProgress<Exception> diagnosticErrorProgress = new Progress<Exception>((Exception ex) => {
        Logger.LogError("DiagnosticError.");
        Logger.LogError(ex);
        DiagnosticError?.Invoke(this, ex);
      });

      Task.Run(() => {
        string folder = SafecomHelper.SafecomHelper.GetPatientImagesFolder(_patient);

        foreach (string guid in guids) {
          try {
            string filePath = Path.Combine(folder, guid);

            diagnosticReadyProgress.Report(new AssetDiagnostic {
              Guid = guid,
              DiagnosticImage = BitmapUtility.LoadBitmapFromFile(filePath)
            });

            // Checked after the report and rethrown below, so the task ends Canceled once the
            // current image has been delivered.
            _requestDiagnosticsCts.Token.ThrowIfCancellationRequested();
          } catch (OperationCanceledException) {
            throw;
          } catch (Exception ex) {
            Logger.LogError("Error retrieving diagnostic: " + guid);
            diagnosticErrorProgress.Report(ex);
          }
        }
      }, _requestDiagnosticsCts.Token).ContinueWith(task => {
        _requestDiagnosticsCts.Dispose();
        _requestDiagnosticsCts = null;

        if (task.IsFaulted) {
          Logger.LogInfo("DiagnosticError.");
          Logger.LogError(task.Exception);
          DiagnosticError?.Invoke(this, task.Exception);
        }

        if (task.IsCanceled) {
          Logger.LogInfo("DiagnosticsCancelled.");
          DiagnosticsCancelled?.Invoke(this, EventArgs.Empty);
        } else {
          Logger.LogInfo("DiagnosticsComplete.");
          DiagnosticsComplete?.Invoke(this, EventArgs.Empty);
        }
      }, TaskScheduler.FromCurrentSynchronizationContext());
    }

    public void CancelDiagnosticsRequest() {
      Logger.LogInfo("CancelDiagnosticRequest.");
      _requestDiagnosticsCts?.Cancel();
    }

    public event EventHandler<AssetDiagnostic> DiagnosticReady;
    public event EventHandler<Exception> DiagnosticError;
    public event EventHandler DiagnosticsComplete;
    public event EventHandler DiagnosticsCancelled;

    /// <summary>
    /// Runs synchronously on the caller's thread and uses the selected patient; no events are
    /// raised.
    /// </summary>
    public void RequestAssetLoad(string guid) {
      Logger.LogInfo($"RequestAssetLoad. Guid: {guid}");

      SafecomHelper.SafecomHelper.OpenSafecomImage(_patient, guid);
    }

    public void RequestAcquisition(AcquisitionRequest request, Patient patient) {
      Logger.LogInfo($"RequestAcquisition. Request: {request.AcquisitionPreset}");

      string captureType;
      switch (request.Category) {
        case AssetCategory.Intraoral:
          captureType = "IOX";
          break;
        case AssetCategory.IntraOralCamera:
          captureType = "IOC";
          break;
        case AssetCategory.Panoramic:
          // A preset equal to "Panoramic" gives "PAN", and any other panoramic-category preset,
          // such as "Lateral Ceph", gives "Ceph".
          captureType = request.AcquisitionPreset.Equals("Panoramic") ? "PAN" : "Ceph";
          break;
        case AssetCategory.ExtraoralColor:
          captureType = "DCAM";
          break;
        default:
          // An unsupported category throws before anything is launched.
          throw new Exception($"Acquisition request Category:{request.Category} not supported by Safecom Connector");
      }

      SafecomHelper.SafecomHelper.LaunchAcquisition(patient, captureType);
    }

    public event EventHandler<AcquisitionMetadata> AcquisitionOccurred;

    public void RequestIntegration(Patient patient) {
      Logger.LogInfo($"RequestIntegration. Id: {patient.Guid}");

      // Uses the patient argument, not the one stored by SelectPatient.
      SafecomHelper.SafecomHelper.BridgePatient(patient);
    }

    /// <summary>
    /// Null here means the connector offers no settings page.
    /// </summary>
    public UserControl GetSettingsControl() {
      return null;
    }
  }
}
