/*
 * Lets the user choose previews from a filtered preview panel and hands the choice back as
 * connector/asset pairs through SelectedPreviews. InitializePreviewPanel must run first, because
 * it stores the ConnectorManager that every handler and SelectedPreviews use. Clicking a viewset
 * preview opens a modal SelectViewsetAssetsDialog to pick its member assets, and those picks are
 * kept in a dictionary keyed by the viewset pair. Previews that are not cached are requested from
 * the ConnectorManager and come back later through its PreviewReady event, which is passed on to
 * the open sub-dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Automator.Connector;
using Automator.Controls;
using Automator.Pelnero;
using Patient = Automator.Pelnero.Patient;
using Automator.Dialogs;
using BitFactory.Logging;
using Automator.PresenterPanel;

namespace Automator.AttachmentProvider
{
    /// <inheritdoc />
    public partial class AttachmentPickerDialog : Form
    {
        /// <summary>
        /// Non-null only while the modal sub-dialog is open inside previewPanel_PreviewClick;
        /// ConnectorManager_PreviewReady checks for null to ignore previews that arrive at other
        /// times.
        /// </summary>
        private SelectViewsetAssetsDialog _selectViewsetAssetsDialog;

        /// <summary>
        /// Maps a viewset pair to the GUIDs of its checked member assets. PreviewClick removes the
        /// entry when nothing is checked, and ClearPatient empties the whole map.
        /// </summary>
        private readonly Dictionary<ConnectorAssetPair, string[]> _selectedViewsetAssetsDictionary =
            new Dictionary<ConnectorAssetPair, string[]>();

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ConnectorAssetPair[] SelectedPreviews
        {
            // Finds each selected preview's metadata with First, which throws if none matches. A
            // viewset becomes its own pair only when ComposeAttachedExams is on, its cached
            // preview has AssetRects, and every member is checked; otherwise it becomes one pair
            // per checked member. For example, 4 of 4 members checked gives one pair, while 2 of 4
            // gives two member pairs. The dictionary indexer needs an entry for each selected
            // viewset, and PreviewClick keeps one for every viewset it leaves selected.
            get
            {
                var connectorAssetPairs = new List<ConnectorAssetPair>();
                foreach (var pair in previewPanel.SelectedPreviews)
                {
                    var metadata = ConnectorManager.ConnectorMetadata
                        .First(m =>
                            m.ConnectorGuid == pair.ConnectorGuid && m.Guid == pair.AssetGuid);

                    if (metadata.IsAssetViewset)
                    {
                        var preview = ConnectorManager.GetCachedPreview(pair);
                        
                        if (AutomatorSettings.ComposeAttachedExams
                            && preview?.AssetRects != null
                            && _selectedViewsetAssetsDictionary[pair].Length == metadata.AssetGuids.Length)
                        {
                            connectorAssetPairs.Add(pair);
                            continue;
                        }

                        foreach (var associatedGuid in _selectedViewsetAssetsDictionary[pair])
                        {
                            connectorAssetPairs.Add(new ConnectorAssetPair(metadata.ConnectorGuid, associatedGuid));
                        }
                    }
                    else
                    {
                        connectorAssetPairs.Add(pair);
                    }
                }

                return connectorAssetPairs.ToArray();
            }
        }

        /// <summary>
        /// Set by LoadConnectors and cleared by ClearConnectors.
        /// </summary>
        public bool AreConnectorsLoaded { get; private set; }

        private ConnectorManager ConnectorManager { get; set; }

        /// <summary>
        /// Creates a new instance of the <see cref="AttachmentPickerDialog"/>.
        /// </summary>
        public AttachmentPickerDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Subscribes to PreviewReady so that previews requested for the viewset sub-dialog reach
        /// it once they load.
        /// </summary>
        public void InitializePreviewPanel(LicenseManager licenseManager, ConnectorManager connectorManager)
        {
            ConnectorManager = connectorManager;
            connectorManager.PreviewReady += ConnectorManager_PreviewReady;
            previewPanel.InitializePreviewPanel(licenseManager, connectorManager, null);
        }

        public void LoadConnectors()
        {
            previewPanel.LoadConnectors();
            AreConnectorsLoaded = true;
        }

        public void ClearConnectors()
        {
            previewPanel.ClearConnectors();
            AreConnectorsLoaded = false;
        }

        /// <summary>
        /// Disables Attach, which stays off until a preview click leaves a selection. The viewset
        /// choices are not cleared here; ClearPatient clears them.
        /// </summary>
        public void SelectPatient(Patient patient)
        {
            previewPanel.ResetPreviewFilter();
            previewPanel.Patient = patient;
            previewPanel.Refresh();

            buttonAttach.Enabled = false;
        }

        public void ClearPatient()
        {
            previewPanel.Patient = null;
            previewPanel.UpdatePreviewPages();

            _selectedViewsetAssetsDictionary.Clear();
        }

        #region Events:

        /// <summary>
        /// Forwards only the previews the sub-dialog asked for. Invalidate(true) repaints its child
        /// controls as well.
        /// </summary>
        private void ConnectorManager_PreviewReady(object sender, ConnectorPreview e)
        {
            if (_selectViewsetAssetsDialog == null)
            {
                return;
            }

            if (_selectViewsetAssetsDialog.GetRequestedPreviewMetadata()
                .Any(m => m.ConnectorGuid == e.ConnectorGuid && m.Guid == e.Guid))
            {
                _selectViewsetAssetsDialog.SetRequestedPreview(e);
                _selectViewsetAssetsDialog.Invalidate(true);
            }
        }

        /// <summary>
        /// Duplicate pairs are dropped before the request, and nothing is requested when the panel
        /// reports no uncached previews.
        /// </summary>
        private void previewPanel_RequestUncachedPreviews(object sender, EventArgs e)
        {
            var toRequest = new List<ConnectorAssetPair>();
            toRequest.AddRange(previewPanel.UncachedPreviews);

            if (toRequest.Count > 0)
            {
                ConnectorManager.RequestPreviews(toRequest.Distinct().ToArray());
            }
        }

        /// <summary>
        /// A non-viewset click is left to the panel, and only the Attach button's state is
        /// recomputed at the end.
        /// </summary>
        private void previewPanel_PreviewClick(object sender, ConnectorAssetPair e)
        {
            var metadata = ConnectorManager.ConnectorMetadata
                .First(m =>
                    m.ConnectorGuid == e.ConnectorGuid && m.Guid == e.AssetGuid);

            if (metadata.IsAssetViewset)
            {
                // Selects the viewset before the sub-dialog opens so the panel shows it as
                // selected while the user picks members.
                previewPanel.SelectPreview(e);
                previewPanel.Refresh();

                var associatedMetadata = new List<ConnectorMetadata>();
                foreach (var associatedGuid in metadata.AssetGuids)
                {
                    associatedMetadata.Add(ConnectorManager.ConnectorMetadata.First(m =>
                        m.ConnectorGuid == metadata.ConnectorGuid
                        && m.Guid == associatedGuid));
                }

                // Passes in earlier picks so reopening a viewset restores its checkboxes.
                var selectedGuids = _selectedViewsetAssetsDictionary.ContainsKey(e)
                    ? _selectedViewsetAssetsDictionary[e]
                    : new string[0];

                _selectViewsetAssetsDialog = new SelectViewsetAssetsDialog();
                _selectViewsetAssetsDialog.PreviewRequested += SelectViewsetAssetsDialog_PreviewRequested;
                _selectViewsetAssetsDialog.SetSelectableAssets(
                    metadata,
                    ConnectorManager.GetCachedPreview(e),
                    associatedMetadata.ToArray(),
                    selectedGuids);

                // Blocks until the sub-dialog closes; PreviewReady can feed it previews while it
                // is open.
                _selectViewsetAssetsDialog.ShowDialog();

                var checkedAssets = _selectViewsetAssetsDialog.GetCheckedAssets();
                // Unchecking every member drops the stored picks and deselects the viewset, so a
                // selected viewset never has an empty entry.
                if (checkedAssets.Length == 0)
                {
                    if (_selectedViewsetAssetsDictionary.ContainsKey(e))
                    {
                        _selectedViewsetAssetsDictionary.Remove(e);
                    }

                    previewPanel.DeselectPreview(e);
                    previewPanel.Refresh();
                }
                else
                {
                    var checkedAssetGuids = checkedAssets
                        .Select(checkedAsset => checkedAsset.Guid)
                        .ToArray();

                    if (_selectedViewsetAssetsDictionary.ContainsKey(e))
                    {
                        _selectedViewsetAssetsDictionary[e] = checkedAssetGuids;
                    }
                    else
                    {
                        _selectedViewsetAssetsDictionary.Add(e, checkedAssetGuids);
                    }
                }

                // Setting the field to null after disposal stops ConnectorManager_PreviewReady
                // from touching the closed dialog.
                _selectViewsetAssetsDialog.Dispose();
                _selectViewsetAssetsDialog = null;
            }

            buttonAttach.Enabled = previewPanel.SelectedPreviews.Length > 0;
        }

        /// <summary>
        /// Serves previews that are already cached straight away and requests the rest; those
        /// arrive later through ConnectorManager_PreviewReady.
        /// </summary>
        private void SelectViewsetAssetsDialog_PreviewRequested(object sender, EventArgs e)
        {
            var toRequest = new List<ConnectorAssetPair>();
            foreach (var connectorMetadata in _selectViewsetAssetsDialog.GetRequestedPreviewMetadata())
            {
                var connectorAssetPair = new ConnectorAssetPair(
                    connectorMetadata.ConnectorGuid, connectorMetadata.Guid);
                
                if (ConnectorManager.HasCachedPreview(connectorAssetPair))
                {
                    _selectViewsetAssetsDialog.SetRequestedPreview(
                        ConnectorManager.GetCachedPreview(connectorAssetPair));
                }
                else
                {
                    toRequest.Add(connectorAssetPair);
                }
            }

            if (toRequest.Count > 0)
            {
                ConnectorManager.RequestPreviews(toRequest.Distinct().ToArray());
            }
        }

        private void previewPanel_RequestPreferencesDialog(object sender, EventArgs e)
        {
            // The using block disposes the preferences dialog after its modal run, which is owned
            // by ParentForm.
            using (var preferencesDialog = new PreferencesDialog(ConnectorManager.Connectors))
            {
                preferencesDialog.ShowDialog(ParentForm);
            }
        }

        #endregion
    }
}
