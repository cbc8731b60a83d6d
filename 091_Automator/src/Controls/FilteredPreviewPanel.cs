/*
 * Wraps a PreviewPanel with a toolbar that filters its previews by acquisition date, asset
 * category, source connector and, when enabled, AI results, and pages through them. Every filter
 * control sends its change event to UpdatePreviewFilter, which recolours the category buttons,
 * pushes the connector, category, date and AI filters into previewPanel, rebuilds its pages and
 * asks the host for uncached previews. The source combo box's item indices map to connector
 * identifiers through a dictionary shared by LoadConnectors, ClearConnectors, ResetPreviewFilter
 * and UpdatePreviewFilter. The host must call InitializePreviewPanel before LoadConnectors. On
 * each Layout event the toolbar switches between a full-text, an icon-only and a single-button
 * arrangement, depending on the client width.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Automator.Connector;
using Automator.Pelnero;
using Patient = Automator.Pelnero.Patient;
using Automator.Dialogs;
using Automator.Properties;
using Automator.Sydatra;

namespace Automator.Controls
{
    public partial class FilteredPreviewPanel : UserControl
    {
        #region Properties

        /// <summary>
        /// Set only by InitializePreviewPanel and read by LoadConnectors, so LoadConnectors needs
        /// InitializePreviewPanel to have run first.
        /// </summary>
        private ConnectorManager ConnectorManager { get; set; }

        /// <summary>
        /// Write-only; the patient is stored by the inner previewPanel, not here.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Patient Patient
        {
            set
            {
                previewPanel.Patient = value;
                // A new patient's assets differ, so any selection left from the previous patient
                // is dropped, but only when selection is enabled.
                if (previewPanel.AllowPreviewSelection) previewPanel.ClearPreviewSelection();
            }
        }

        /// <summary>
        /// Pass-through to previewPanel; the host reads this after RequestUncachedPreviews to learn
        /// which previews still need loading.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ConnectorAssetPair[] UncachedPreviews => previewPanel.UncachedPreviews;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ConnectorAssetPair[] SelectedPreviews => previewPanel.SelectedPreviews;

        /// <summary>
        /// Forwards both get and set to previewPanel, so the two panels can never disagree on this
        /// flag.
        /// </summary>
        public bool AllowPreviewSelection { get => previewPanel.AllowPreviewSelection; set => previewPanel.AllowPreviewSelection = value; }
        #endregion

        #region Events

        /// <summary>
        /// Raised after page changes and filter updates, and re-raised whenever previewPanel raises
        /// its own event of the same name.
        /// </summary>
        public event EventHandler RequestUncachedPreviews;
        public event EventHandler<ConnectorAssetPair> PreviewClick;
        public event EventHandler<ConnectorAssetPair> PreviewDoubleClick;
        /// <summary>
        /// Raised by the preferences button; the panel opens no dialog itself and leaves that to
        /// the host.
        /// </summary>
        public event EventHandler RequestPreferencesDialog;

        #endregion

        #region Constructor

        public FilteredPreviewPanel()
        {
            InitializeComponent();

            // Index 0 is "<All>" in both combo boxes; setting it raises SelectedIndexChanged, so
            // UpdatePreviewFilter already runs here.
            comboBoxDate.SelectedIndex = 0;
            comboBoxSource.SelectedIndex = 0;
            // Index 0 ("<All>") maps to an empty connector id; when UpdatePreviewFilter ran above
            // this key was still missing, and its ContainsKey fallback produced the same empty
            // value.
            _filterConnectorDictionary.Add(0, string.Empty);
        }

        public void InitializePreviewPanel(LicenseManager licenseManager, ConnectorManager connectorManager, SydatraClient sydatraClient = null)
        {
            ConnectorManager = connectorManager;
            // The AI button and filter are enabled only when a SydatraClient is supplied; the layout
            // widths depend on this value too.
            _showAIButton = sydatraClient != null;
            // The same SydatraClient, possibly null, is passed on so previewPanel and this toolbar
            // agree on whether AI is available.
            previewPanel.InitializePreviewPanel(licenseManager, connectorManager, sydatraClient);
        }

        public void DeselectPreview(ConnectorAssetPair pair) => previewPanel.DeselectPreview(pair);
        public void SelectPreview(ConnectorAssetPair pair) => previewPanel.SelectPreview(pair);
        public void ClearPreviewSelection() => previewPanel.ClearPreviewSelection();

        #endregion

        #region Controls

        /// <summary>
        /// Each call appends to the items already present; ClearConnectors is what removes them, so
        /// reloading without clearing lists every connector twice.
        /// </summary>
        public void LoadConnectors()
        {
            foreach (IConnector connector in ConnectorManager.Connectors)
            {
                comboBoxSource.Items.Add(connector.ShortName);
                // The key is the index the short name has just taken in the combo box, so item
                // text and dictionary entry stay paired; for example the first connector becomes
                // item 1 with key 1.
                _filterConnectorDictionary.Add(comboBoxSource.Items.Count - 1, connector.Guid);
            }
        }

        public void ClearConnectors()
        {
            // Selecting "<All>" first means the item being removed is never the selected one; this
            // raises a filter update with an empty connector when the index actually changes.
            comboBoxSource.SelectedIndex = 0;
            // Removes from the end down to index 1, so earlier indices don't shift during the loop
            // and "<All>" with its key 0 survives.
            for (int i = comboBoxSource.Items.Count - 1; i > 0; i--)
            {
                _filterConnectorDictionary.Remove(i);
                comboBoxSource.Items.RemoveAt(i);
            }
            // Rebuilds the pages after the connector list shrank, even if the selection change
            // above raised no event.
            previewPanel.UpdatePreviewPages();
        }
        #endregion

        #region Event Handlers

        private void previewPanel_PreviewPagesUpdated(object sender, EventArgs e)
        {
            // "/" stands for no pages; otherwise the label reads current/total, for example "2/5".
            labelPage.Text = previewPanel.TotalPages == 0 ? "/" : $"{previewPanel.PreviewPage}/{previewPanel.TotalPages}";
        }

        private void buttonPageBack_Click(object sender, EventArgs e)
        {
            // No-op on a single page or when already on the first page; for example page 1 of 3
            // stays at 1.
            if (previewPanel.TotalPages <= 1 || previewPanel.PreviewPage <= 1) return;
            previewPanel.PreviewPage--;
            labelPage.Text = $"{previewPanel.PreviewPage}/{previewPanel.TotalPages}";
            // The new page may show previews that aren't cached yet, so the host is asked to fetch
            // them before the redraw below.
            RequestUncachedPreviews?.Invoke(this, EventArgs.Empty);
            previewPanel.Refresh();
        }

        private void buttonPageForward_Click(object sender, EventArgs e)
        {
            // Mirrors the back button: stops on the last page, so 3 of 3 stays at 3.
            if (previewPanel.TotalPages <= 1 || previewPanel.PreviewPage == previewPanel.TotalPages) return;
            previewPanel.PreviewPage++;
            labelPage.Text = $"{previewPanel.PreviewPage}/{previewPanel.TotalPages}";
            RequestUncachedPreviews?.Invoke(this, EventArgs.Empty);
            previewPanel.Refresh();
        }

        public void UpdatePreviewPages() => previewPanel.UpdatePreviewPages();

        /// <summary>
        /// Maps each source combo box index to a connector identifier; key 0 holds the empty value
        /// meaning no connector filter.
        /// </summary>
        private readonly Dictionary<int, string> _filterConnectorDictionary = new Dictionary<int, string>();

        /// <summary>
        /// Shown only in the minimal layout, where the inline filter controls are hidden; the
        /// dialog edits a copy of their state.
        /// </summary>
        private void buttonFilterImages_Click(object sender, EventArgs e)
        {
            // The dialog gets the same items as the source combo box, so its SelectedSource index
            // lines up with comboBoxSource and the dictionary keys.
            using (var dialog = new FilterDialog(comboBoxSource.Items))
            {
                dialog.ShowAIButton = _showAIButton;

                dialog.SelectedDate = comboBoxDate.SelectedIndex;
                dialog.SelectedSource = comboBoxSource.SelectedIndex;

                dialog.AllButtonChecked = radioButtonAll.Checked;
                dialog.IoxButtonChecked = radioButtonIntraoralXray.Checked;
                dialog.EoxButtonChecked = radioButtonExtraoralXray.Checked;
                dialog.IocButtonChecked = radioButtonIntraoralColor.Checked;
                dialog.EocButtonChecked = radioButtonExtraoralColor.Checked;
                dialog.ModelButtonChecked = radioButtonModel.Checked;
                dialog.VolumeButtonChecked = radioButtonVolume.Checked;
                dialog.AIButtonChecked = radioButtonAI.Checked;

                // The dialog's result is not checked; the values below are copied back after it
                // closes in every case.
                dialog.ShowDialog(ParentForm);

                // Without this flag each assignment below would raise a change event and run a
                // full filter update; the single call after the using block replaces them all.
                _suspendFiltering = true;
                comboBoxDate.SelectedIndex = dialog.SelectedDate;
                comboBoxSource.SelectedIndex = dialog.SelectedSource;

                radioButtonAll.Checked = dialog.AllButtonChecked;
                radioButtonIntraoralXray.Checked = dialog.IoxButtonChecked;
                radioButtonExtraoralXray.Checked = dialog.EoxButtonChecked;
                radioButtonIntraoralColor.Checked = dialog.IocButtonChecked;
                radioButtonExtraoralColor.Checked = dialog.EocButtonChecked;
                radioButtonModel.Checked = dialog.ModelButtonChecked;
                radioButtonVolume.Checked = dialog.VolumeButtonChecked;
                radioButtonAI.Checked = dialog.AIButtonChecked;
                _suspendFiltering = false;
            }
            // The sender is a Button, not a RadioButton, so the unchecked-sender early return in
            // UpdatePreviewFilter doesn't apply here.
            UpdatePreviewFilter(sender);
        }

        private void comboBoxDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePreviewFilter(sender);
        }

        /// <summary>
        /// Every filter control shares this same path; the radio handlers rely on
        /// UpdatePreviewFilter ignoring the event from the button that lost its check.
        /// </summary>
        private void radioButtonAll_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePreviewFilter(sender);
        }

        private void radioButtonIntraoralXray_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePreviewFilter(sender);
        }

        private void radioButtonExtraoralXray_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePreviewFilter(sender);
        }

        private void radioButtonIntraoralColor_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePreviewFilter(sender);
        }

        private void radioButtonExtraoralColor_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePreviewFilter(sender);
        }

        private void radioButtonModel_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePreviewFilter(sender);
        }

        private void radioButtonVolume_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePreviewFilter(sender);
        }
        
        private void radioButtonAI_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePreviewFilter(sender);
        }

        private void comboBoxSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePreviewFilter(sender);
        }

        /// <summary>
        /// Not suspended, so each assignment that changes a control raises its own filter update;
        /// updates from unchecked radio buttons return early.
        /// </summary>
        public void ResetPreviewFilter()
        {
            comboBoxDate.SelectedIndex = 0;

            // Categories 0 to 6 follow the button order All, intraoral x-ray, extraoral x-ray,
            // intraoral colour, extraoral colour, model, volume; any other value leaves every
            // button unchecked, and UpdatePreviewFilter then shows all categories.
            int category = AutomatorSettings.DefaultFilterCategory;
            radioButtonAll.Checked = category == 0;
            radioButtonIntraoralXray.Checked = category == 1;
            radioButtonExtraoralXray.Checked = category == 2;
            radioButtonIntraoralColor.Checked = category == 3;
            radioButtonExtraoralColor.Checked = category == 4;
            radioButtonModel.Checked = category == 5;
            radioButtonVolume.Checked = category == 6;
            radioButtonAI.Checked = false;

            // Selects the combo index whose dictionary entry holds the default connector id,
            // taking the first match; if the connector isn't loaded the source falls back to
            // "<All>".
            if (_filterConnectorDictionary.ContainsValue(AutomatorSettings.DefaultFilterConnector))
                comboBoxSource.SelectedIndex =
                    _filterConnectorDictionary.First(g => g.Value == AutomatorSettings.DefaultFilterConnector).Key;
            else
                comboBoxSource.SelectedIndex = 0;
        }

        private void UpdatePreviewFilter(object sender)
        {
            // Set while the filter dialog's values are copied back, so that only one update runs
            // afterwards.
            if (_suspendFiltering) return;
            // A radio switch raises CheckedChanged on both the button losing its check and the one
            // gaining it; skipping the unchecked one leaves one update per switch.
            if (sender is RadioButton buttonSender && !buttonSender.Checked) return;

            // The highlighted button marks the active category, since button-style radio buttons
            // look alike otherwise.
            radioButtonAll.BackColor = radioButtonAll.Checked ? Color.LightBlue : Color.FromKnownColor(KnownColor.Control);
            radioButtonIntraoralXray.BackColor = radioButtonIntraoralXray.Checked ? Color.LightBlue : Color.FromKnownColor(KnownColor.Control);
            radioButtonExtraoralXray.BackColor = radioButtonExtraoralXray.Checked ? Color.LightBlue : Color.FromKnownColor(KnownColor.Control);
            radioButtonIntraoralColor.BackColor = radioButtonIntraoralColor.Checked ? Color.LightBlue : Color.FromKnownColor(KnownColor.Control);
            radioButtonExtraoralColor.BackColor = radioButtonExtraoralColor.Checked ? Color.LightBlue : Color.FromKnownColor(KnownColor.Control);
            radioButtonModel.BackColor = radioButtonModel.Checked ? Color.LightBlue : Color.FromKnownColor(KnownColor.Control);
            radioButtonVolume.BackColor = radioButtonVolume.Checked ? Color.LightBlue : Color.FromKnownColor(KnownColor.Control);
            radioButtonAI.BackColor = radioButtonAI.Checked ? Color.LightBlue : Color.FromKnownColor(KnownColor.Control);

            // A missing key also yields an empty string, so an index without a dictionary entry
            // applies no connector filter.
            previewPanel.FilterConnector = _filterConnectorDictionary.ContainsKey(comboBoxSource.SelectedIndex)
                ? _filterConnectorDictionary[comboBoxSource.SelectedIndex]
                : string.Empty;

            // Only "All" includes AssetCategory.Other. When only the AI button is checked, the
            // final branch applies, so all categories are shown and FilterAI alone narrows them.
            previewPanel.FilterCategories =
                // Show All types of images
                radioButtonAll.Checked
                    ? new[] { AssetCategory.IntraoralXray, AssetCategory.IntraoralColor, AssetCategory.ExtraoralXray, AssetCategory.ExtraoralColor, AssetCategory.ThreeDeeModel, AssetCategory.ThreeDeeVolume, AssetCategory.Other }
                    // Show only Intraoral x-rays
                    : radioButtonIntraoralXray.Checked
                        ? new[] { AssetCategory.IntraoralXray }
                        // Show only Intraoral photographs
                        : radioButtonIntraoralColor.Checked
                            ? new[] { AssetCategory.IntraoralColor }
                            // Show only Extraoral x-rays
                            : radioButtonExtraoralXray.Checked
                                ? new[] { AssetCategory.ExtraoralXray }
                                // Show only Extraoral photographs
                                : radioButtonExtraoralColor.Checked
                                    ? new[] { AssetCategory.ExtraoralColor }
                                    // Show only Models
                                    : radioButtonModel.Checked
                                        ? new[] { AssetCategory.ThreeDeeModel }
                                        // Show only Volumes
                                        : radioButtonVolume.Checked
                                            ? new[] { AssetCategory.ThreeDeeVolume }
                                            // Show All types of images
                                            : new[] { AssetCategory.IntraoralXray, AssetCategory.IntraoralColor, AssetCategory.ExtraoralXray, AssetCategory.ExtraoralColor, AssetCategory.ThreeDeeModel, AssetCategory.ThreeDeeVolume, AssetCategory.Other };
            
            // The index follows the comboBoxDate items. For indices 1 to 4 FilterStartDate is
            // MaxValue and FilterEndDate is now minus the period, so "<6 months" evaluated now
            // sets FilterEndDate to now minus 180 days; index 5 swaps this, with FilterStartDate
            // at now minus 730 days and FilterEndDate at MinValue.
            switch (comboBoxDate.SelectedIndex)
            {
                case 1:
                    // < 90 Days
                    previewPanel.FilterStartDate = DateTime.MaxValue;
                    previewPanel.FilterEndDate = DateTime.UtcNow - TimeSpan.FromDays(90);
                    break;
                case 2:
                    // < 180 Days
                    previewPanel.FilterStartDate = DateTime.MaxValue;
                    previewPanel.FilterEndDate = DateTime.UtcNow - TimeSpan.FromDays(180);
                    break;
                case 3:
                    // < 365 Days
                    previewPanel.FilterStartDate = DateTime.MaxValue;
                    previewPanel.FilterEndDate = DateTime.UtcNow - TimeSpan.FromDays(365);
                    break;
                case 4:
                    // < 730 Days
                    previewPanel.FilterStartDate = DateTime.MaxValue;
                    previewPanel.FilterEndDate = DateTime.UtcNow - TimeSpan.FromDays(730);
                    break;
                case 5:
                    // > 730 Days
                    previewPanel.FilterStartDate = DateTime.UtcNow - TimeSpan.FromDays(730);
                    previewPanel.FilterEndDate = DateTime.MinValue;
                    break;
                default:
                    // Show All Days
                    previewPanel.FilterStartDate = DateTime.MaxValue;
                    previewPanel.FilterEndDate = DateTime.MinValue;
                    break;
            }

            // The AI filter is only pushed when a SydatraClient was supplied; otherwise previewPanel
            // keeps whatever FilterAI value it already had.
            if(_showAIButton) previewPanel.FilterAI = radioButtonAI.Checked;

            // Pages are rebuilt with the new filters before the host is asked for uncached
            // previews, so the request covers the newly visible page.
            previewPanel.UpdatePreviewPages();
            RequestUncachedPreviews?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// None is only the starting value, so the first Layout event always applies a layout.
        /// </summary>
        private enum LayoutTypes { None, Default, Compact, Minimal }
        /// <summary>
        /// Each Set method returns early when its layout is already current, so frequent Layout
        /// events only rebuild the toolbar when a width threshold is crossed.
        /// </summary>
        LayoutTypes _currentLayout = LayoutTypes.None;
        private bool _showAIButton = false;
        private bool _suspendFiltering = false;

        /// <summary>
        /// The AI button adds 30 pixels to both thresholds. For example, at width 1000 the toolbar
        /// goes compact with AI and stays default without it; below 590 (620 with AI) it becomes
        /// minimal.
        /// </summary>
        private void FilteredPreviewPanel_Layout(object sender, LayoutEventArgs e)
        {
            int width = _showAIButton ? 1010 : 980;
            int nonCompactWidth = _showAIButton ? 620 : 590;

            if (ClientSize.Width >= width) SetDefaultLayout();
            else if (ClientSize.Width >= nonCompactWidth) SetCompactLayout();
            else SetMinimalLayout();
        }

        /// <summary>
        /// Restores the text labels and positions from the designer; the images set by the compact
        /// layout are cleared.
        /// </summary>
        private void SetDefaultLayout()
        {
            if (_currentLayout == LayoutTypes.Default) return;

            buttonFilterImages.Visible = false;

            labelDate.Visible = true;
            comboBoxDate.Visible = true;

            radioButtonAll.SetBounds(139, 4, 60, 23);
            radioButtonAll.Text = Resources.StringAllTypes;
            radioButtonAll.Visible = true;

            radioButtonIntraoralXray.SetBounds(202, 4, 87, 23);
            radioButtonIntraoralXray.Text = Resources.StringIntraoralXrays;
            radioButtonIntraoralXray.Image = null;
            radioButtonIntraoralXray.Visible = true;

            radioButtonExtraoralXray.SetBounds(289, 4, 90, 23);
            radioButtonExtraoralXray.Text = Resources.StringExtraoralXrays;
            radioButtonExtraoralXray.Image = null;
            radioButtonExtraoralXray.Visible = true;

            radioButtonIntraoralColor.SetBounds(379, 4, 118, 23);
            radioButtonIntraoralColor.Text = Resources.StringIntraoralPhotographs;
            radioButtonIntraoralColor.Image = null;
            radioButtonIntraoralColor.Visible = true;

            radioButtonExtraoralColor.SetBounds(497, 4, 121, 23);
            radioButtonExtraoralColor.Text = Resources.StringExtraoralPhotographs;
            radioButtonExtraoralColor.Image = null;
            radioButtonExtraoralColor.Visible = true;

            radioButtonModel.SetBounds(618, 4, 67, 23);
            radioButtonModel.Text = Resources.StringCadCam;
            radioButtonModel.Image = null;
            radioButtonModel.Visible = true;

            radioButtonVolume.SetBounds(685, 4, 31, 23);
            radioButtonVolume.Text = Resources.StringThreeDee;
            radioButtonVolume.Image = null;
            radioButtonVolume.Visible = true;

            radioButtonAI.SetBounds(716, 4, 31, 23);
            radioButtonAI.Text = Resources.StringAI;
            radioButtonAI.Image = null;
            radioButtonAI.Visible = _showAIButton;

            // With the AI button at 716 to 747, the source label and combo box move 31 pixels
            // right, from 722 to 753 and from 772 to 803.
            labelSource.SetBounds(_showAIButton ? 753 : 722, 8, 44, 13);
            labelSource.Visible = true;

            comboBoxSource.SetBounds(_showAIButton ? 803 : 772, 4, 91, 21);
            comboBoxSource.Visible = true;

            _currentLayout = LayoutTypes.Default;
        }

        /// <summary>
        /// Category buttons become 25-pixel icon buttons with their text cleared; only "All" and
        /// the AI button keep text.
        /// </summary>
        private void SetCompactLayout()
        {
            if (_currentLayout == LayoutTypes.Compact) return;

            buttonFilterImages.Visible = false;

            labelDate.Visible = true;
            comboBoxDate.Visible = true;

            radioButtonAll.SetBounds(139, 4, 30, 23);
            radioButtonAll.Text = Resources.StringAll;
            radioButtonAll.Visible = true;

            radioButtonIntraoralXray.SetBounds(172, 4, 25, 23);
            radioButtonIntraoralXray.Text = null;
            radioButtonIntraoralXray.Image = Resources.IntraoralXray;
            radioButtonIntraoralXray.Visible = true;

            radioButtonExtraoralXray.SetBounds(197, 4, 25, 23);
            radioButtonExtraoralXray.Text = null;
            radioButtonExtraoralXray.Image = Resources.ExtraoralXray;
            radioButtonExtraoralXray.Visible = true;

            radioButtonIntraoralColor.SetBounds(222, 4, 25, 23);
            radioButtonIntraoralColor.Text = null;
            radioButtonIntraoralColor.Image = Resources.IntraoralColor;
            radioButtonIntraoralColor.Visible = true;

            radioButtonExtraoralColor.SetBounds(247, 4, 25, 23);
            radioButtonExtraoralColor.Text = null;
            radioButtonExtraoralColor.Image = Resources.ExtraoralColor;
            radioButtonExtraoralColor.Visible = true;

            radioButtonModel.SetBounds(272, 4, 25, 23);
            radioButtonModel.Text = null;
            radioButtonModel.Image = Resources.Model;
            radioButtonModel.Visible = true;

            radioButtonVolume.SetBounds(297, 4, 25, 23);
            radioButtonVolume.Text = null;
            radioButtonVolume.Image = Resources.Volume;
            radioButtonVolume.Visible = true;

            radioButtonAI.SetBounds(321, 4, 25, 23);
            radioButtonAI.Text = Resources.StringAI;
            radioButtonAI.Image = null;
            radioButtonAI.Visible = _showAIButton;

            // With the AI button shown, the source controls move 25 pixels right, from 328 to 353
            // and from 378 to 403.
            labelSource.SetBounds(_showAIButton ? 353 : 328, 8, 44, 13);
            labelSource.Visible = true;

            comboBoxSource.SetBounds(_showAIButton ? 403 : 378, 4, 91, 21);
            comboBoxSource.Visible = true;

            _currentLayout = LayoutTypes.Compact;
        }

        /// <summary>
        /// Hides every inline filter and shows the Filter button, whose dialog carries the same
        /// state; the page buttons, page label and preferences button are not touched.
        /// </summary>
        private void SetMinimalLayout()
        {
            if (_currentLayout == LayoutTypes.Minimal) return;

            buttonFilterImages.Visible = true;

            labelDate.Visible = false;
            comboBoxDate.Visible = false;

            radioButtonAll.Visible = false;
            radioButtonIntraoralXray.Visible = false;
            radioButtonExtraoralXray.Visible = false;
            radioButtonIntraoralColor.Visible = false;
            radioButtonExtraoralColor.Visible = false;
            radioButtonModel.Visible = false;
            radioButtonVolume.Visible = false;
            radioButtonAI.Visible = false;

            labelSource.Visible = false;
            comboBoxSource.Visible = false;

            _currentLayout = LayoutTypes.Minimal;
        }
        #endregion
        
        private void buttonPreferences_Click(object sender, EventArgs e)
        {
            RequestPreferencesDialog?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Re-raised with this control as sender, so hosts only subscribe to FilteredPreviewPanel.
        /// </summary>
        private void previewPanel_RequestUncachedPreviews(object sender, EventArgs e)
        {
            RequestUncachedPreviews?.Invoke(this, e);
        }

        /// <summary>
        /// Forwards the clicked pair unchanged; the same holds for the double-click handler below.
        /// </summary>
        private void previewPanel_PreviewClick(object sender, ConnectorAssetPair e)
        {
            PreviewClick?.Invoke(this, e);
        }

        private void previewPanel_PreviewDoubleClick(object sender, ConnectorAssetPair e)
        {
            PreviewDoubleClick?.Invoke(this, e);
        }
    }
}
