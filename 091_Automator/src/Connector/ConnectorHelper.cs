/*
 * Wraps an IConnector, turning its asynchronous metadata, preview and diagnostic events into
 * cached results and re-raised events, and tracks in-flight and cancelling requests as bit flags
 * in ConnectorState. Each public request method starts a connector request and sets a Requested
 * flag. If a request of that kind is already running, the method cancels it instead and records
 * the follow-up in _cancelActionData, and the matching Cancelled handler replays it once the
 * connector confirms. Patient changes dispose and clear every cache only when nothing is in
 * flight; otherwise they cancel all running requests and are reissued from a Cancelled handler.
 * Connector exceptions are logged, not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BitFactory.Logging;

namespace Automator.Connector
{
	/// <summary>
	/// Flags combine, e.g. MetadataRequested | PreviewsRequested = 5 while both run at once; Idle
	/// (0) means nothing of any kind is requested or cancelling.
	/// </summary>
	[Flags]
	public enum ConnectorState
	{
		Idle = 0,
		MetadataRequested = 1,
		MetadataCancelling = 2,
		PreviewsRequested = 4,
		PreviewsCancelling = 8,
		DiagnosticRequested = 16,
		DiagnosticCancelling = 32
	}

	public class ConnectorHelper
	{
		/// <summary>
		/// Follow-up work waiting for a cancellation to be confirmed; values are OR-ed together, so
		/// several follow-ups can wait at the same time.
		/// </summary>
		[Flags]
		private enum CancelAction
		{
			None = 0,
			ClearPatient = 1,
			SelectPatient = 2,
			RequestMetadata = 4,
			RequestPreviews = 8,
			RequestDiagnostics = 16
		}
		
		/// <summary>
		/// Holds the pending follow-ups and the arguments they are replayed with; only the latest
		/// guids of each kind are kept.
		/// </summary>
		private class CancelActionData
		{
			public CancelAction Action { get; set; }
			public Patient Patient { get; set; }
			public string[] PreviewGuids { get; set; }
			public string[] DiagnosticGuids { get; set; }
			/// <summary>
			/// Called on every patient change while busy, so earlier queued requests are dropped
			/// and replaced by the patient action.
			/// </summary>
			public void ClearData()
			{
				Action = CancelAction.None;
				Patient = null;
				PreviewGuids = null;
				DiagnosticGuids = null;
			}
		}

		/// <summary>
		/// Buffer for the request in progress; the public Metadata array keeps the last completed
		/// set until MetadataComplete swaps it in.
		/// </summary>
		private readonly List<ConnectorMetadata> _metadata = new List<ConnectorMetadata>();
		/// <summary>
		/// Keyed by asset guid; cached entries own their images, which are disposed whenever an
		/// entry is replaced, removed or the caches are cleared.
		/// </summary>
		private readonly Dictionary<String, ConnectorPreview> _previews = new Dictionary<string, ConnectorPreview>();
		private readonly Dictionary<string, ConnectorDiagnostic> _diagnostics = new Dictionary<string, ConnectorDiagnostic>();
		/// <summary>
		/// One shared instance, so only one pending patient action and one set of guids per kind
		/// can wait at a time.
		/// </summary>
		private readonly CancelActionData _cancelActionData = new CancelActionData();

		/// <summary>
		/// Read once here; when true, SelectPatient, ClearPatient and RequestMetadata return
		/// without doing anything.
		/// </summary>
		private readonly bool _isBridgeOnly;
		/// <summary>
		/// Kept so a diagnostics request replayed after a cancellation uses the same flag; each
		/// call overwrites it, even one that is only queued.
		/// </summary>
		private bool _retrieveAIDiagnostics;
		public IConnector Connector { get; }
		public ConnectorState ConnectorState { get; private set; }
		public ConnectorMetadata[] Metadata { get; private set; }
		private CompositeLogger Logger { get; }

		public event EventHandler<ConnectorMetadata> MetadataReady;
		public event EventHandler<bool> MetadataComplete;
		public event EventHandler<ConnectorPreview> PreviewReady;
		public event EventHandler PreviewsComplete;
		public event EventHandler<ConnectorDiagnostic> DiagnosticReady;
		public event EventHandler DiagnosticsComplete;
		public event EventHandler<ConnectorAcquisition> AcquisitionOccurred;

		public ConnectorHelper(IConnector connector, CompositeLogger logger)
		{
			Connector = connector;
			Metadata = new ConnectorMetadata[0];
			Logger = logger;
			// The connector must not be null here, since its Guid is read before any handler is
			// attached.
			_isBridgeOnly = AutomatorSettings.ReadBridgeOnly(connector.Guid);
			
			Connector.MetadataReady += _connector_MetadataReady;
			Connector.MetadataError += _connector_MetadataError;
			Connector.MetadataComplete += _connector_MetadataComplete;
			Connector.MetadataCancelled += _connector_MetadataCancelled;

			Connector.PreviewReady += _connector_PreviewReady;
			Connector.PreviewError += _connector_PreviewError;
			Connector.PreviewsComplete += _connector_PreviewsComplete;
			Connector.PreviewsCancelled += _connector_PreviewsCancelled;

			Connector.DiagnosticReady += _connector_DiagnosticReady;
			Connector.DiagnosticError += _connector_DiagnosticError;
			Connector.DiagnosticsComplete += _connector_DiagnosticsComplete;
			Connector.DiagnosticsCancelled += _connector_DiagnosticsCancelled;

			Connector.AcquisitionOccurred += _connector_AcquisitionOccurred;

			ConnectorState = ConnectorState.Idle;
		}

		public void SelectPatient(Patient patient)
		{
			if (Connector == null || _isBridgeOnly)
				return;

			// Any flag, including a Cancelling one, sends the call to the else branch, so caches
			// are only dropped when no request of any kind is outstanding.
			if (ConnectorState == ConnectorState.Idle)
			{
				_metadata.Clear();
				foreach (var item in _previews)
					item.Value.PreviewImage?.Dispose();
				_previews.Clear();
				foreach (var item in _diagnostics)
				{
					item.Value.DiagnosticImage?.Dispose();
					item.Value.AIDiagnosticImage?.Dispose();
				}
				_diagnostics.Clear();
				Metadata = new ConnectorMetadata[0];
				
				try
				{
					// A failure is logged and metadata is still requested below.
					Connector.SelectPatient(patient);
				}
				catch (Exception e)
				{
					Logger.LogError("Exception in Connector.SelectPatient. Message: " + e.Message);
					Logger.LogError(e);
				}

				// Loads the new patient's assets; the previous Metadata was already emptied, so
				// every arriving item raises MetadataReady.
				RequestMetadata();
			}
			else
			{
				// Discards queued request follow-ups and stores the patient for replay by
				// whichever Cancelled handler runs when no other kind is still cancelling.
				_cancelActionData.ClearData();
				_cancelActionData.Action = CancelAction.SelectPatient;
				_cancelActionData.Patient = patient;

				// Only running requests are cancelled; a kind already cancelling will still raise
				// its Cancelled event, and that handler sees the SelectPatient flag.
				if (ConnectorState.HasFlag(ConnectorState.MetadataRequested))
					CancelMetadataRequest();

				if (ConnectorState.HasFlag(ConnectorState.PreviewsRequested))
					CancelPreviewsRequest();

				if (ConnectorState.HasFlag(ConnectorState.DiagnosticRequested))
					CancelDiagnosticsRequest();
			}
		}

		/// <summary>
		/// Same flow as SelectPatient, but no metadata is requested afterwards.
		/// </summary>
		public void ClearPatient()
		{
			if (Connector == null || _isBridgeOnly)
				return;

			if (ConnectorState == ConnectorState.Idle)
			{
				_metadata.Clear();
				foreach (var item in _previews)
					item.Value.PreviewImage?.Dispose();
				_previews.Clear();
				foreach (var item in _diagnostics)
				{
					item.Value.DiagnosticImage?.Dispose();
					item.Value.AIDiagnosticImage?.Dispose();
				}
				_diagnostics.Clear();

				Metadata = new ConnectorMetadata[0];
				
				try
				{
					Connector.ClearPatient();
				}
				catch (Exception e)
				{
					Logger.LogError("Exception in Connector.ClearPatient. Message: " + e.Message);
					Logger.LogError(e);
				}
			}
			else
			{
				_cancelActionData.ClearData();
				_cancelActionData.Action = CancelAction.ClearPatient;

				if (ConnectorState.HasFlag(ConnectorState.MetadataRequested))
					CancelMetadataRequest();

				if (ConnectorState.HasFlag(ConnectorState.PreviewsRequested))
					CancelPreviewsRequest();

				if (ConnectorState.HasFlag(ConnectorState.DiagnosticRequested))
					CancelDiagnosticsRequest();
			}
		}

		/// <summary>
		/// Three cases: a running metadata request is cancelled and the new one queued; one already
		/// cancelling only queues it; otherwise the buffer is cleared and the connector is asked.
		/// </summary>
		public void RequestMetadata()
		{
			if (_isBridgeOnly)
				return;

			if (ConnectorState.HasFlag(ConnectorState.MetadataRequested))
			{
				_cancelActionData.Action |= CancelAction.RequestMetadata;
				CancelMetadataRequest();
				return;
			}

			if (ConnectorState.HasFlag(ConnectorState.MetadataCancelling))
			{
				_cancelActionData.Action |= CancelAction.RequestMetadata;
				return;
			}

			// Only the working buffer is cleared; Metadata keeps the previous set so
			// MetadataComplete can compare old and new items.
			_metadata.Clear();

			try
			{
				Connector.RequestMetadata();
				// Set only after the call returns, so a throwing connector leaves the state
				// unchanged.
				ConnectorState |= ConnectorState.MetadataRequested;
			}
			catch (Exception e)
			{
				Logger.LogError("Exception in Connector.RequestMetadata. Message: " + e.Message);
				Logger.LogError(e);
			}
		}

		/// <summary>
		/// The newest guids replace any queued ones, e.g. calling with A and then B while a cancel
		/// is pending replays only B.
		/// </summary>
		public void RequestPreviews(String[] guids)
		{
			if (ConnectorState.HasFlag(ConnectorState.PreviewsRequested))
			{
				_cancelActionData.Action |= CancelAction.RequestPreviews;
				_cancelActionData.PreviewGuids = guids;
				CancelPreviewsRequest();
				return;
			}

			if (ConnectorState.HasFlag(ConnectorState.PreviewsCancelling))
			{
				_cancelActionData.Action |= CancelAction.RequestPreviews;
				_cancelActionData.PreviewGuids = guids;
				return;
			}
			
			try
			{
				Connector.RequestPreviews(guids);
				ConnectorState |= ConnectorState.PreviewsRequested;
			}
			catch (Exception e)
			{
				Logger.LogError("Exception in Connector.RequestPreviews. Message: " + e.Message);
				Logger.LogError(e);
			}
		}

		public bool HasCachedPreview(string guid)
		{
			return _previews.ContainsKey(guid);
		}

		public ConnectorPreview GetCachedPreview(string guid)
		{
			// Returns null when the guid has no cached preview.
			return !_previews.ContainsKey(guid) ? null : _previews[guid];
		}

		public void RequestDiagnostics(string[] guids, bool retrieveAIDiagnostics)
		{
			// Stored before branching so a queued replay also uses this value.
			_retrieveAIDiagnostics = retrieveAIDiagnostics;
			if (ConnectorState.HasFlag(ConnectorState.DiagnosticRequested))
			{
				_cancelActionData.Action |= CancelAction.RequestDiagnostics;
				_cancelActionData.DiagnosticGuids = guids;
				CancelDiagnosticsRequest();
				return;
			}

			if (ConnectorState.HasFlag(ConnectorState.DiagnosticCancelling))
			{
				_cancelActionData.Action |= CancelAction.RequestDiagnostics;
				_cancelActionData.DiagnosticGuids = guids;
				return;
			}

			try
			{
				Connector.RequestDiagnostics(guids, _retrieveAIDiagnostics);
				ConnectorState |= ConnectorState.DiagnosticRequested;
			}
			catch (Exception e)
			{
				Logger.LogError("Exception in Connector.RequestDiagnostics. Message: " + e.Message);
				Logger.LogError(e);
			}
		}

		public bool HasCachedDiagnostic(String guid)
		{
			return _diagnostics.ContainsKey(guid);
		}
		
		public ConnectorDiagnostic GetCachedDiagnostic(String guid)
		{
			return !_diagnostics.ContainsKey(guid) ? null : _diagnostics[guid];
		}

		/// <summary>
		/// Pass-through; any connector exception is logged and the call returns normally.
		/// </summary>
		public void RequestAssetLoad(String guid)
		{
			try
			{
				Connector.RequestAssetLoad(guid);
			}
			catch (Exception e)
			{
				Logger.LogError("Exception in Connector.RequestAssetLoad. Message: " + e.Message);
				Logger.LogError(e);
			}
		}

		public void RequestAcquisition(AcquisitionRequest request, Patient patient)
		{
			try
			{
				Connector.RequestAcquisition(request, patient);
			}
			catch (Exception e)
			{
				Logger.LogError("Exception in Connector.RequestAcquisition. Message: " + e.Message);
				Logger.LogError(e);
			}			
		}

		public void RequestIntegration(Patient patient)
		{
			try
			{
				Connector.RequestIntegration(patient);
			}
			catch (Exception e)
			{
				Logger.LogError("Exception in Connector.RequestIntegration. Message: " + e.Message);
				Logger.LogError(e);
			}
		}

		/// <summary>
		/// Requested is cleared before the connector call and Cancelling is set only if the call
		/// returns. If the call throws, both flags end clear and the follow-up stays in
		/// _cancelActionData.
		/// </summary>
		private void CancelMetadataRequest()
		{
			try
			{
				ConnectorState &= ~ConnectorState.MetadataRequested;
				
				Connector.CancelMetadataRequest();
				ConnectorState |= ConnectorState.MetadataCancelling;
			}
			catch (Exception e)
			{
				Logger.LogError("Exception in Connector.CancelMetadataRequest. Message: " + e.Message);
				Logger.LogError(e);
			}
		}

		private void CancelPreviewsRequest()
		{
			try
			{
				ConnectorState &= ~ConnectorState.PreviewsRequested;
				
				Connector.CancelPreviewsRequest();
				ConnectorState |= ConnectorState.PreviewsCancelling;
			}
			catch (Exception e)
			{
				Logger.LogError("Exception in Connector.CancelPreviewsRequest. Message: " + e.Message);
				Logger.LogError(e);
			}
		}

		private void CancelDiagnosticsRequest()
		{
			try
			{
				ConnectorState &= ~ConnectorState.DiagnosticRequested;
				
				Connector.CancelDiagnosticsRequest();
				ConnectorState |= ConnectorState.DiagnosticCancelling;
			}
			catch (Exception e)
			{
				Logger.LogError("Exception in Connector.CancelDiagnosticsRequest. Message: " + e.Message);
				Logger.LogError(e);
			}
		}

		/// <summary>
		/// Every item is buffered, but the event is raised only for guids absent from the previous
		/// completed set, so listeners see just newly found assets during a refresh.
		/// </summary>
		private void _connector_MetadataReady(object sender, AssetMetadata e)
		{
			var metadata = new ConnectorMetadata(Connector.Guid, e);
			_metadata.Add(metadata);

			if (Metadata.Any(m => m.Guid == e.Guid))
				return;

			MetadataReady?.Invoke(this, metadata);
		}

		private void _connector_MetadataError(object sender, Exception ex)
		{
			Logger.LogError("Exception during metadata retrieval. Message: " + ex.Message);
			Logger.LogError(ex);
		}

		/// <summary>
		/// Example: old Metadata holds X and Y. If the new buffer holds equal X and Y, equal stays
		/// true and MetadataComplete gets false. If Y changed or is missing, Y's cached preview and
		/// diagnostic are disposed and removed, and the event gets true.
		/// </summary>
		private void _connector_MetadataComplete(object sender, EventArgs e)
		{
			ConnectorState &= ~ConnectorState.MetadataRequested;
			ConnectorState &= ~ConnectorState.MetadataCancelling;

			// Starting from the count comparison means an added asset with all old ones unchanged
			// still reports a change; assets that are only new do not touch the caches.
			var equal = (Metadata.Length == _metadata.Count);
			foreach (var metadata in Metadata)
			{
				var oldMetadata = _metadata.FirstOrDefault(m => m.Guid == metadata.Guid);

				if (oldMetadata != null && metadata.Equals(oldMetadata))
					continue;

				equal = false;

				if (_previews.ContainsKey(metadata.Guid))
				{
					_previews[metadata.Guid].PreviewImage?.Dispose();
					_previews.Remove(metadata.Guid);
				}

				if (_diagnostics.ContainsKey(metadata.Guid))
				{
					_diagnostics[metadata.Guid].DiagnosticImage?.Dispose();
					_diagnostics[metadata.Guid].AIDiagnosticImage?.Dispose();
					_diagnostics.Remove(metadata.Guid);
				}
			}

			Metadata = _metadata.ToArray();
			MetadataComplete?.Invoke(this, !equal);
		}

		private void _connector_MetadataCancelled(object sender, EventArgs e)
		{
			ConnectorState &= ~ConnectorState.MetadataRequested;
			ConnectorState &= ~ConnectorState.MetadataCancelling;

			// A patient action is replayed only when the other kinds are no longer cancelling, so
			// it runs once all cancellations have finished. The flag is removed first, so the
			// replay happens once; ClearPatient takes priority over SelectPatient.
			if (_cancelActionData.Action.HasFlag(CancelAction.ClearPatient) && !ConnectorState.HasFlag(ConnectorState.PreviewsCancelling) && !ConnectorState.HasFlag(ConnectorState.DiagnosticCancelling))
			{
				_cancelActionData.Action &= ~CancelAction.ClearPatient;
				ClearPatient();
				return;
			}

			if (_cancelActionData.Action.HasFlag(CancelAction.SelectPatient) && !ConnectorState.HasFlag(ConnectorState.PreviewsCancelling) && !ConnectorState.HasFlag(ConnectorState.DiagnosticCancelling))
			{
				_cancelActionData.Action &= ~CancelAction.SelectPatient;
				SelectPatient(_cancelActionData.Patient);
				return;
			}

			// Replays a metadata request that was queued while this cancellation was pending.
			if (_cancelActionData.Action.HasFlag(CancelAction.RequestMetadata))
			{
				_cancelActionData.Action &= ~CancelAction.RequestMetadata;
				RequestMetadata();
			}
		}

		/// <summary>
		/// A repeat guid replaces the cached preview after its old image is disposed.
		/// </summary>
		private void _connector_PreviewReady(object sender, AssetPreview e)
		{
			var preview = new ConnectorPreview(Connector.Guid, e);
			if (_previews.ContainsKey(e.Guid))
				_previews[e.Guid].PreviewImage?.Dispose();
			_previews[e.Guid] = preview;
			PreviewReady?.Invoke(this, preview);
		}

		private void _connector_PreviewError(object sender, Exception ex)
		{
			Logger.LogError("Exception during preview retrieval event. Message: " + ex.Message);
			Logger.LogError(ex);
		}

		/// <summary>
		/// Both flags are cleared, so a completion that arrives during a cancellation ends the
		/// cancelling state; queued follow-ups are not replayed here.
		/// </summary>
		private void _connector_PreviewsComplete(object sender, EventArgs e)
		{
			ConnectorState &= ~ConnectorState.PreviewsRequested;
			ConnectorState &= ~ConnectorState.PreviewsCancelling;
			PreviewsComplete?.Invoke(this, e);
		}

		/// <summary>
		/// Same replay rules as metadata cancellation, ending with any queued preview request and
		/// its stored guids.
		/// </summary>
		private void _connector_PreviewsCancelled(object sender, EventArgs e)
		{
			ConnectorState &= ~ConnectorState.PreviewsRequested;
			ConnectorState &= ~ConnectorState.PreviewsCancelling;

			if (_cancelActionData.Action.HasFlag(CancelAction.ClearPatient) && !ConnectorState.HasFlag(ConnectorState.MetadataCancelling) && !ConnectorState.HasFlag(ConnectorState.DiagnosticCancelling))
			{
				_cancelActionData.Action &= ~CancelAction.ClearPatient;
				ClearPatient();
				return;
			}

			if (_cancelActionData.Action.HasFlag(CancelAction.SelectPatient) && !ConnectorState.HasFlag(ConnectorState.MetadataCancelling) && !ConnectorState.HasFlag(ConnectorState.DiagnosticCancelling))
			{
				_cancelActionData.Action &= ~CancelAction.SelectPatient;
				SelectPatient(_cancelActionData.Patient);
				return;
			}

			if (_cancelActionData.Action.HasFlag(CancelAction.RequestPreviews))
			{
				_cancelActionData.Action &= ~CancelAction.RequestPreviews;
				RequestPreviews(_cancelActionData.PreviewGuids);
			}
		}

		/// <summary>
		/// A repeat guid replaces the cached diagnostic after both of its old images are disposed.
		/// </summary>
		private void _connector_DiagnosticReady(object sender, AssetDiagnostic e)
		{
			var diagnostic = new ConnectorDiagnostic(Connector.Guid, e);
			if (_diagnostics.ContainsKey(e.Guid))
			{
				_diagnostics[e.Guid].DiagnosticImage?.Dispose();
				_diagnostics[e.Guid].AIDiagnosticImage?.Dispose();
			}
			_diagnostics[e.Guid] = diagnostic;
			DiagnosticReady?.Invoke(this, diagnostic);
		}

		private void _connector_DiagnosticError(object sender, Exception ex)
		{
			Logger.LogError("Exception during diagnostic retrieval event. Message: " + ex.Message);
			Logger.LogError(ex);
		}

		private void _connector_DiagnosticsComplete(object sender, EventArgs e)
		{
			ConnectorState &= ~ConnectorState.DiagnosticRequested;
			ConnectorState &= ~ConnectorState.DiagnosticCancelling;
			DiagnosticsComplete?.Invoke(this, e);
		}

		/// <summary>
		/// Same replay rules, ending with any queued diagnostics request and the stored AI flag.
		/// </summary>
		private void _connector_DiagnosticsCancelled(object sender, EventArgs e)
		{
			ConnectorState &= ~ConnectorState.DiagnosticRequested;
			ConnectorState &= ~ConnectorState.DiagnosticCancelling;

			if (_cancelActionData.Action.HasFlag(CancelAction.ClearPatient) && !ConnectorState.HasFlag(ConnectorState.MetadataCancelling) && !ConnectorState.HasFlag(ConnectorState.PreviewsCancelling))
			{
				_cancelActionData.Action &= ~CancelAction.ClearPatient;
				ClearPatient();
				return;
			}

			if (_cancelActionData.Action.HasFlag(CancelAction.SelectPatient) && !ConnectorState.HasFlag(ConnectorState.MetadataCancelling) && !ConnectorState.HasFlag(ConnectorState.PreviewsCancelling))
			{
				_cancelActionData.Action &= ~CancelAction.SelectPatient;
				SelectPatient(_cancelActionData.Patient);
				return;
			}

			if (_cancelActionData.Action.HasFlag(CancelAction.RequestDiagnostics))
			{
				_cancelActionData.Action &= ~CancelAction.RequestDiagnostics;
				RequestDiagnostics(_cancelActionData.DiagnosticGuids, _retrieveAIDiagnostics);
			}
		}

		/// <summary>
		/// Tagged with the connector's guid and forwarded; the state and caches are not changed.
		/// </summary>
		private void _connector_AcquisitionOccurred(object sender, AcquisitionMetadata e)
		{
			ConnectorAcquisition acquisition = new ConnectorAcquisition(Connector.Guid, e);
			AcquisitionOccurred?.Invoke(this, acquisition);
		}
	}
}
