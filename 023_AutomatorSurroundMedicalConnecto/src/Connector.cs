/*
 * Connects the host to PORTRAY. Acquisition and integration requests launch PORTRAY for the given
 * patient. Metadata, preview and diagnostic requests run as background tasks that only wait and
 * check for cancellation, then report completion. Each request kind keeps its own cancellation
 * source, which also serves as its in-progress flag: the Request method creates it, the Cancel
 * method cancels it, and a continuation on the caller's synchronization context disposes it,
 * clears it and raises Cancelled or Complete. The constructor sets up logging on a static logger
 * that all instances share.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Automator.Connector;
using Automator.Utility;
using BitFactory.Logging;
using PelneroPortrayApi;

namespace Automator.SurroundMedicalConnector
{
	public partial class Connector : IConnector
	{
		/// <summary>
		/// Static, so every Connector instance writes through the same loggers; ConfigureLogging
		/// checks each name before adding, so a second instance does not add duplicates.
		/// </summary>
		public static readonly CompositeLogger Logger = new CompositeLogger();

		/// <summary>
		/// Milliseconds each background request waits per item; for example, a preview request for
		/// 4 guids waits about 4 × 250 = 1000 ms before PreviewsComplete.
		/// </summary>
		private const int SleepTime = 250;
		/// <summary>
		/// Holds the patient passed to SelectPatient until ClearPatient sets it back to null.
		/// </summary>
		private Patient _patient;

		/// <summary>
		/// Non-null while a request of that kind is running; the Request method throws if its field
		/// is already set, and only its continuation clears it.
		/// </summary>
		private CancellationTokenSource _requestMetadataCts;
		private CancellationTokenSource _requestPreviewsCts;
		private CancellationTokenSource _requestDiagnosticsCts;

		public Connector()
		{
			ConfigureLogging();
		}

		private void ConfigureLogging()
		{
			string logFileFolder = IniSettingsUtility.UserAppDataPath;

			// Read from the INI file through ConnectorSettings, with a default of False; when it
			// is off, no loggers are added here, but the logging calls below still run.
			if (ConnectorSettings.EnableLogging)
			{
				if (Logger.FindLogger("TraceLogger") == null)
				{
					Logger.AddLogger("TraceLogger", new TraceLogger());
				}

				if (Logger.FindLogger("RollingFileLogger") == null)
				{
					// The date in the name gives one file per day, and the cleanup pattern below
					// matches these names.
					Logger.AddLogger("RollingFileLogger", new RollingFileLogger(new RollingFileLogger.RollOverDateStrategy(Path.Combine(logFileFolder, "Surround_Connector_{timestamp:yyyy_MM_dd}.txt"))));
				}
			}

			Logger.Application = "Surround Connector";
			Logger.LogInfo("Assembly load. Version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
			Logger.LogInfo("Operating system version string: " + Environment.OSVersion.VersionString);

			try
			{
				// Age comes from creation time. A file created 31 days ago gives TotalDays of
				// about 31, which is at least 30, so it is deleted; a file created 29 days ago is
				// kept.
				IEnumerable<string> oldLogFiles = Directory.GetFiles(logFileFolder, "Surround_Connector_*.txt").Where(logfilePath => (DateTime.Now - File.GetCreationTime(logfilePath)).TotalDays >= 30);
				foreach (string oldLogFilePath in oldLogFiles)
				{
					File.Delete(oldLogFilePath);
				}
			}
			catch (Exception ex)
			{
				// Any failure while listing or deleting old logs is logged and swallowed, so the
				// constructor still completes; files already deleted stay deleted.
				Logger.LogError(ex);
			}
		}

		#region IConnector members
		/// <summary>
		/// A constant, so every instance reports the same identifier.
		/// </summary>
		public string Guid => "34541192-e3f7-4fa5-8859-139f8897fd0f";

		public string ShortName => "PORTRAY";

		public string LongName => "PORTRAY";

		public Bitmap ToolbarIcon => Properties.Resources.Surround_Medical;

		/// <summary>
		/// Any of these starts PORTRAY for the patient; the capture happens in PORTRAY itself.
		/// </summary>
		public AssetCategory[] AcquisitionCapabilities => new[] { AssetCategory.IntraoralXray, AssetCategory.ExtraoralXray };

		public void SetLicensingInformation(string additionalInfo)
		{
		}

		public void SelectPatient(Patient patient)
		{
			Logger.LogInfo("SelectPatient. Id: " + patient.Guid);

			_patient = patient;
		}

		public void ClearPatient()
		{
			Logger.LogInfo("ClearPatient.");

			_patient = null;
		}

		public void RequestMetadata()
		{
			Logger.LogInfo("RequestMetadata.");

			// Only one metadata request may run at a time; a second call before the continuation
			// has cleared the field throws rather than queueing.
			if (_requestMetadataCts != null)
			{
				Logger.LogWarning("Metadata cancellation token exists.");
				throw new Exception("Metadata request is already in progress.");
			}

			_requestMetadataCts = new CancellationTokenSource();

			// Progress captures the calling thread's synchronization context, so its callbacks and
			// the events they raise run on that thread.
			var metadataProgress = new Progress<AssetMetadata>(asset =>
			{
				Logger.LogInfo("MetadataReady.");
				MetadataReady?.Invoke(this, asset);
			});

			IProgress<Exception> metadataErrorProgress = new Progress<Exception>(ex =>
			{
				Logger.LogError("MetadataError.");
				Logger.LogError(ex);

				MetadataError?.Invoke(this, ex);
			});

			// If cancellation comes before the task starts, the body never runs, and the
			// continuation still reports MetadataCancelled.
			System.Threading.Tasks.Task.Run(() =>
			{
				try
				{
					Thread.Sleep(SleepTime);

					// Cancellation during the sleep is not caught below, so the task ends as
					// canceled and raises Cancelled.
					_requestMetadataCts.Token.ThrowIfCancellationRequested();
				}
				catch (Exception ex) when (!(ex is OperationCanceledException))
				{
					// Any other exception is reported and swallowed, so the task still ends
					// normally and MetadataComplete follows.
					Logger.LogError("Error retrieving metadata asset.");
					metadataErrorProgress.Report(ex);
				}
			}, _requestMetadataCts.Token)
				.ContinueWith(task =>
				{
					// This runs on the context from FromCurrentSynchronizationContext, so the
					// field is reset on the calling thread. The caller must have a synchronization
					// context, or FromCurrentSynchronizationContext throws
					// InvalidOperationException before any task starts.
					_requestMetadataCts.Dispose();
					_requestMetadataCts = null;

					// A faulted task is not canceled, so it also reaches the else branch, and
					// MetadataComplete is raised after MetadataError.
					if (task.IsFaulted)
					{
						Logger.LogInfo("MetadataError.");
						Logger.LogError(task.Exception);
						MetadataError?.Invoke(this, task.Exception);
					}

					if (task.IsCanceled)
					{
						Logger.LogInfo("MetadataCancelled.");
						MetadataCancelled?.Invoke(this, EventArgs.Empty);
					}
					else
					{
						Logger.LogInfo("MetadataComplete.");
						MetadataComplete?.Invoke(this, EventArgs.Empty);
					}
				}, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
		}

		public void CancelMetadataRequest()
		{
			Logger.LogInfo("CancelMetadataRequest.");
			// Does nothing when no request is running; otherwise the task sees the cancellation at
			// its next token check, after the current sleep ends.
			_requestMetadataCts?.Cancel();
		}

		public event EventHandler<AssetMetadata> MetadataReady;
		public event EventHandler<Exception> MetadataError;
		public event EventHandler MetadataComplete;
		public event EventHandler MetadataCancelled;

		public void RequestPreviews(string[] guids)
		{
			// guids must not be null; guids.Length would throw here, before the cancellation
			// source is created.
			Logger.LogInfo($"RequestPreviews. Length: {guids.Length}");

			if (_requestPreviewsCts != null)
			{
				Logger.LogWarning("Request previews token exists.");
				throw new Exception("Preview request is already in progress.");
			}

			_requestPreviewsCts = new CancellationTokenSource();

			var previewProgress = new Progress<AssetPreview>(preview =>
			{
				Logger.LogInfo("PreviewReady.");
				PreviewReady?.Invoke(this, preview);
			});

			IProgress<Exception> previewErrorProgress = new Progress<Exception>(ex =>
			{
				Logger.LogError("PreviewError.");
				Logger.LogError(ex);

				PreviewError?.Invoke(this, ex);
			});

			System.Threading.Tasks.Task.Run(() =>
			{
				// Each guid gets its own try block. Cancellation is not caught there, so the loop
				// stops and the task ends as canceled. An empty array goes straight
				// to PreviewsComplete.
				foreach (string guid in guids)
				{
					try
					{
						Thread.Sleep(SleepTime);

						_requestPreviewsCts.Token.ThrowIfCancellationRequested();
					}
					catch (Exception ex) when (!(ex is OperationCanceledException))
					{
						// A failure for one guid is reported, and the loop moves on to the next
						// guid.
						Logger.LogError("Error retrieving preview: " + guid);
						previewErrorProgress.Report(ex);
					}
				}
			}, _requestPreviewsCts.Token)
				.ContinueWith(task =>
				{
					// Follows the same context rule and event order as the metadata continuation:
					// a fault raises PreviewError and then PreviewsComplete.
					_requestPreviewsCts.Dispose();
					_requestPreviewsCts = null;

					if (task.IsFaulted)
					{
						Logger.LogInfo("PreviewError.");
						Logger.LogError(task.Exception);
						PreviewError?.Invoke(this, task.Exception);
					}

					if (task.IsCanceled)
					{
						Logger.LogInfo("PreviewsCancelled.");
						PreviewsCancelled?.Invoke(this, EventArgs.Empty);
					}
					else
					{
						Logger.LogInfo("PreviewsComplete.");
						PreviewsComplete?.Invoke(this, EventArgs.Empty);
					}
				}, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
		}

		public void CancelPreviewsRequest()
		{
			Logger.LogInfo("CancelPreviewsRequest.");
			// Does nothing when no preview request is running.
			_requestPreviewsCts?.Cancel();
		}

		public event EventHandler<AssetPreview> PreviewReady;
		public event EventHandler<Exception> PreviewError;
		public event EventHandler PreviewsComplete;
		public event EventHandler PreviewsCancelled;

		public void RequestDiagnostics(string[] guids, bool includeAIDiagnostics)
		{
			// Follows the same single-request rule and null precondition as RequestPreviews.
			Logger.LogInfo($"RequestDiagnostics. Length: {guids.Length}");

			if (_requestDiagnosticsCts != null)
			{
				Logger.LogWarning("Request diagnostics token exists.");
				throw new Exception("Diagnostic request is already in progress.");
			}

			_requestDiagnosticsCts = new CancellationTokenSource();

			var diagnosticProgress = new Progress<AssetDiagnostic>(diagnostic =>
			{
				Logger.LogInfo("DiagnosticReady");
				DiagnosticReady?.Invoke(this, diagnostic);
			});

			IProgress<Exception> diagnosticErrorProgress = new Progress<Exception>(ex =>
			{
				Logger.LogError("DiagnosticError.");
				Logger.LogError(ex);

				DiagnosticError?.Invoke(this, ex);
			});

			System.Threading.Tasks.Task.Run(() =>
			{
				// As with previews, cancellation stops the loop and the task ends as canceled.
				// includeAIDiagnostics is not read.
				foreach (string guid in guids)
				{
					try
					{
						Thread.Sleep(SleepTime);

						_requestDiagnosticsCts.Token.ThrowIfCancellationRequested();
					}
					catch (Exception ex) when (!(ex is OperationCanceledException))
					{
						Logger.LogError("Error retrieving diagnostic: " + guid);
						diagnosticErrorProgress.Report(ex);
					}
				}
			}, _requestDiagnosticsCts.Token)
				.ContinueWith(task =>
				{
					// Resetting the field here, on the calling context, lets the next
					// RequestDiagnostics pass its check.
					_requestDiagnosticsCts.Dispose();
					_requestDiagnosticsCts = null;

					if (task.IsFaulted)
					{
						Logger.LogInfo("DiagnosticError.");
						Logger.LogError(task.Exception);
						DiagnosticError?.Invoke(this, task.Exception);
					}

					if (task.IsCanceled)
					{
						Logger.LogInfo("DiagnosticsCancelled.");
						DiagnosticsCancelled?.Invoke(this, EventArgs.Empty);
					}
					else
					{
						Logger.LogInfo("DiagnosticsComplete.");
						DiagnosticsComplete?.Invoke(this, EventArgs.Empty);
					}
				}, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
		}

		public void CancelDiagnosticsRequest()
		{
			Logger.LogInfo("CancelDiagnosticRequest.");
			// Does nothing when no diagnostic request is running.
			_requestDiagnosticsCts?.Cancel();
		}

		public event EventHandler<AssetDiagnostic> DiagnosticReady;
		public event EventHandler<Exception> DiagnosticError;
		public event EventHandler DiagnosticsComplete;
		public event EventHandler DiagnosticsCancelled;

		/// <summary>
		/// PORTRAY reports no assets through this connector, so there is nothing to load.
		/// </summary>
		public void RequestAssetLoad(string guid)
		{
			Logger.LogInfo("RequestAssetLoad. Guid: " + guid);
		}

		public void RequestAcquisition(Automator.Connector.AcquisitionRequest request, Automator.Connector.Patient patient)
		{
			// Uses the patient argument, not the patient stored by SelectPatient.
			Logger.LogInfo("RequestAcquisition. Request: " + request.AcquisitionPreset);

			// Gender is passed as its enum name, and the returned process is not kept; any status
			// other than SUCCESS becomes an exception for the caller.
			PelneroPortrayApi.EStatus result = PelneroPortray.Launch(patient.Guid, patient.FirstName, patient.MiddleInitial, patient.LastName, patient.PreferredName, patient.DateOfBirth, patient.Gender.ToString(), out System.Diagnostics.Process surroundMedicalProcess);
			Logger.LogInfo($"PracticeManagementAPI returned: {result}");
			if (result != PelneroPortrayApi.EStatus.SUCCESS)
			{
				throw new Exception("Surround Medical launch method did not return success.");
			}
		}

		public event EventHandler<AcquisitionMetadata> AcquisitionOccurred;

		public void RequestIntegration(Patient patient)
		{
			Logger.LogInfo("RequestIntegration. Id: " + patient.Guid);

			// Makes the same launch call as RequestAcquisition, so both start PORTRAY with the
			// same patient fields.
			PelneroPortrayApi.EStatus result = PelneroPortray.Launch(patient.Guid, patient.FirstName, patient.MiddleInitial, patient.LastName, patient.PreferredName, patient.DateOfBirth, patient.Gender.ToString(), out System.Diagnostics.Process surroundMedicalProcess);
			Logger.LogInfo($"PracticeManagementAPI returned: {result}");
			if (result != PelneroPortrayApi.EStatus.SUCCESS)
			{
				throw new Exception("Surround Medical launch method did not return success.");
			}
		}

		public UserControl GetSettingsControl()
		{
			// Returning null means the connector supplies no settings control.
			return null;
		}
		#endregion
	}
}
