/*
 * Lets the user check which assets of an image set to keep. SetSelectableAssets must run first,
 * because it fills the arrays every other member reads. With asset rectangles, a drawn layout
 * replaces the list and clicks toggle the hidden list's check boxes. Without them, the list is
 * shown directly. PreviewRequested tells the owner to fetch previews. The owner asks
 * GetRequestedPreviewMetadata what to load and returns results through SetRequestedPreview. The
 * result is read from the list's check state through GetCheckedAssets.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;
using Automator.Connector;
using Automator.Utility;
using Automator.PresenterPanel.Properties;

namespace Automator.PresenterPanel
{
    public partial class SelectViewsetAssetsDialog : Form
    {
        #region Events

        /// <summary>
        /// A handler can learn which previews are wanted from GetRequestedPreviewMetadata and pass
        /// each one back through SetRequestedPreview.
        /// </summary>
        public event EventHandler PreviewRequested;

        #endregion

        #region Constructor, Destructor

        #endregion

        #region Generated Code

        private System.ComponentModel.IContainer components = null;
        private Button buttonOK;
        private Panel panelPreview;
        private Label labelInformation;
        private CheckedListBox checkedListBoxAssets;
        private Button buttonSelectAll;
        private Button buttonClearAll;
        private Label labelSelectedInformation;
        private Panel panelViewset;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panelViewset and checkedListBoxAssets share a location. SetSelectableAssets makes only
        /// one of them visible.
        /// </summary>
        private void InitializeComponent()
        {
            buttonOK = new System.Windows.Forms.Button();
            panelPreview = new System.Windows.Forms.Panel();
            labelInformation = new System.Windows.Forms.Label();
            checkedListBoxAssets = new System.Windows.Forms.CheckedListBox();
            buttonSelectAll = new System.Windows.Forms.Button();
            buttonClearAll = new System.Windows.Forms.Button();
            labelSelectedInformation = new System.Windows.Forms.Label();
            panelViewset = new System.Windows.Forms.Panel();
            SuspendLayout();
            // 
            // buttonOK
            // 
            buttonOK.Location = new System.Drawing.Point(679, 325);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new System.Drawing.Size(75, 23);
            buttonOK.TabIndex = 5;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += buttonOK_Click;
            // 
            // panelPreview
            // 
            panelPreview.BackColor = System.Drawing.Color.FromArgb(44, 44, 44);
            panelPreview.Location = new System.Drawing.Point(386, 43);
            panelPreview.Name = "panelPreview";
            panelPreview.Size = new System.Drawing.Size(368, 274);
            panelPreview.TabIndex = 2;
            panelPreview.Paint += panelPreview_Paint;
            // 
            // labelInformation
            // 
            labelInformation.Location = new System.Drawing.Point(12, 9);
            labelInformation.Name = "labelInformation";
            labelInformation.Size = new System.Drawing.Size(539, 31);
            labelInformation.TabIndex = 0;
            labelInformation.Text = "Please select one or more images below.";
            // 
            // checkedListBoxAssets
            // 
            checkedListBoxAssets.CheckOnClick = true;
            checkedListBoxAssets.FormattingEnabled = true;
            checkedListBoxAssets.Location = new System.Drawing.Point(12, 43);
            checkedListBoxAssets.Name = "checkedListBoxAssets";
            checkedListBoxAssets.Size = new System.Drawing.Size(368, 274);
            checkedListBoxAssets.TabIndex = 1;
            checkedListBoxAssets.SelectedIndexChanged += checkedListBoxAssets_SelectedIndexChanged;
            // 
            // buttonSelectAll
            // 
            buttonSelectAll.Location = new System.Drawing.Point(12, 325);
            buttonSelectAll.Name = "buttonSelectAll";
            buttonSelectAll.Size = new System.Drawing.Size(75, 23);
            buttonSelectAll.TabIndex = 3;
            buttonSelectAll.Text = "Select All";
            buttonSelectAll.UseVisualStyleBackColor = true;
            buttonSelectAll.Click += buttonSelectAll_Click;
            // 
            // buttonClearAll
            // 
            buttonClearAll.Location = new System.Drawing.Point(93, 325);
            buttonClearAll.Name = "buttonClearAll";
            buttonClearAll.Size = new System.Drawing.Size(75, 23);
            buttonClearAll.TabIndex = 4;
            buttonClearAll.Text = "Clear All";
            buttonClearAll.UseVisualStyleBackColor = true;
            buttonClearAll.Click += buttonClearAll_Click;
            // 
            // labelSelectedInformation
            // 
            labelSelectedInformation.Location = new System.Drawing.Point(12, 276);
            labelSelectedInformation.Name = "labelSelectedInformation";
            labelSelectedInformation.Size = new System.Drawing.Size(368, 33);
            labelSelectedInformation.TabIndex = 7;
            labelSelectedInformation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelViewset
            // 
            panelViewset.BackColor = System.Drawing.Color.FromArgb(44, 44, 44);
            panelViewset.Location = new System.Drawing.Point(12, 43);
            panelViewset.Name = "panelViewset";
            panelViewset.Size = new System.Drawing.Size(368, 230);
            panelViewset.TabIndex = 6;
            panelViewset.Paint += panelViewset_Paint;
            panelViewset.MouseClick += panelViewset_MouseClick;
            // 
            // SelectViewsetAssetsDialog
            // 
            AcceptButton = buttonOK;
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(769, 360);
            Controls.Add(labelSelectedInformation);
            Controls.Add(panelViewset);
            Controls.Add(buttonClearAll);
            Controls.Add(buttonSelectAll);
            Controls.Add(checkedListBoxAssets);
            Controls.Add(labelInformation);
            Controls.Add(panelPreview);
            Controls.Add(buttonOK);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SelectViewsetAssetsDialog";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Smart Image";
            TopMost = true;
            ResumeLayout(false);
        }

        /// <summary>
        /// AssetPreviews runs parallel to SelectableAssets and to the list items. Each asset has
        /// one slot, which stays null until its preview arrives.
        /// </summary>
        ConnectorMetadata ViewsetMetadata { get; set; }
        ConnectorPreview ViewsetPreview { get; set; }
        ConnectorMetadata[] SelectableAssets { get; set; }
        ConnectorPreview[] AssetPreviews { get; set; }

        #endregion

        #region AccessorsConstructor

        public SelectViewsetAssetsDialog()
        {
            // Build the dialog layout
            InitializeComponent();

            // These controls need Double Buffering to function properly
            typeof(Panel).InvokeMember("DoubleBuffered", BindingFlags.Instance | BindingFlags.SetProperty | BindingFlags.NonPublic, null, panelViewset, new object[] { true });
            // DoubleBuffered is protected on Control, so it is set through reflection. This keeps
            // the panels from flickering, since they are repainted on every click and selection.
            typeof(Panel).InvokeMember("DoubleBuffered", BindingFlags.Instance | BindingFlags.SetProperty | BindingFlags.NonPublic, null, panelPreview, new object[] { true });
        }

        /// <summary>
        /// In layout mode, every asset still lacking a preview is returned. For example, with 5
        /// assets and previews at indexes 0 and 3, assets 1, 2 and 4 are returned. In list mode,
        /// only the selected row's asset is returned, or an empty array if no row is selected.
        /// </summary>
        public ConnectorMetadata[] GetRequestedPreviewMetadata()
        {
            List<ConnectorMetadata> requestedPreviewMetadata = new List<ConnectorMetadata>();
            if (ViewsetPreview?.AssetRects != null)
            {
                for (int index = 0; index < SelectableAssets.Length; index++)
                {
                    if (AssetPreviews[index] == null)
                    {
                        requestedPreviewMetadata.Add(SelectableAssets[index]);
                    }
                }
            }
            else
            {
                ConnectorMetadata assetMetadata = GetSelectedAsset();
                if (assetMetadata != null)
                {
                    requestedPreviewMetadata.Add(assetMetadata);
                }
            }

            return requestedPreviewMetadata.ToArray();
        }

        public void SetRequestedPreview(ConnectorPreview preview)
        {
            // Precondition: the preview's Guid must belong to one of the selectable assets, or
            // First throws InvalidOperationException.
            ConnectorMetadata requestMetadata = SelectableAssets.First(a => a.Guid == preview.Guid);
            int requestIndex = Array.IndexOf(SelectableAssets, requestMetadata);

            AssetPreviews[requestIndex] = preview;
        }

        #endregion

        #region MemberVariables

        /// <summary>
        /// Holds the on-screen rectangle of each drawn asset, keyed by Guid. It is rebuilt on every
        /// paint and used for click hit testing.
        /// </summary>
        private readonly Dictionary<string, Rectangle> _thumbRectCache = new Dictionary<string, Rectangle>();

        #endregion

        #region Methods

        /// <summary>
        /// Lists the image set's shots, checking those in selectedGuids. With asset rectangles the
        /// image set layout replaces the list and all its previews are requested at once.
        /// </summary>
        public void SetSelectableAssets(ConnectorMetadata viewsetMetadata, ConnectorPreview viewsetPreview, ConnectorMetadata[] selectableAssets, string[] selectedGuids)
        {
            ViewsetMetadata = viewsetMetadata;
            ViewsetPreview = viewsetPreview;
            SelectableAssets = selectableAssets;
            // A fresh array discards any previews kept from an earlier call.
            AssetPreviews = new ConnectorPreview[SelectableAssets.Length];
            bool showViewset = ViewsetPreview?.AssetRects != null;
            panelViewset.Visible = showViewset;
            checkedListBoxAssets.Visible = !showViewset;
            foreach (ConnectorMetadata asset in selectableAssets)
            {
                // Item text is the local short acquisition date, followed by " #" and the tooth
                // string when teeth are recorded.
                string text = asset.AcquisitionDate.ToLocalTime().ToShortDateString();
                if (asset.ToothNumbers.Length > 0)
                    text += " #" + ToothUtility.GetStringForTeeth(asset.ToothNumbers, false);
                checkedListBoxAssets.Items.Add(text, selectedGuids.Contains(asset.Guid));
            }
            // In list mode, previews are requested later, each time the selected row changes.
            if (showViewset)
                PreviewRequested?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        private ConnectorMetadata GetSelectedAsset()
        {
            if (checkedListBoxAssets.SelectedIndex == -1)
            {
                return null;
            }
            return SelectableAssets[checkedListBoxAssets.SelectedIndex];
        }

        /// <summary>
        /// Check state always comes from the list, even in layout mode, because panel clicks toggle
        /// the list items.
        /// </summary>
        public ConnectorMetadata[] GetCheckedAssets()
        {
            List<ConnectorMetadata> selectedAssets = new List<ConnectorMetadata>();
            foreach (int index in checkedListBoxAssets.CheckedIndices)
            {
                selectedAssets.Add(SelectableAssets[index]);
            }
            return selectedAssets.ToArray();
        }

        #region EventHandlers

        private void checkedListBoxAssets_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelSelectedInformation.Text = checkedListBoxAssets.SelectedIndex == -1 ? string.Empty : checkedListBoxAssets.Text;

            panelViewset.Invalidate();
            panelPreview.Invalidate();

            // Each selection change raises PreviewRequested. In list mode this asks for the newly
            // selected asset's preview.
            PreviewRequested?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Draws each shot in its asset rectangle, checked shots framed in gold; shots whose
        /// preview has not arrived get no frame and cannot be clicked.
        /// </summary>
        private void panelViewset_Paint(object sender, PaintEventArgs e)
        {
            if (ViewsetPreview?.AssetRects == null)
                return;
            PaintUtility.SetHighQualityPaint(e.Graphics);
            // Clearing the cache makes hit testing match exactly what this paint draws.
            _thumbRectCache.Clear();
            Rectangle canvasRect = panelViewset.ClientRectangle;
            // Leaves a 2 pixel margin on every side.
            canvasRect.Inflate(-2, -2);
            float scaleFactor = PaintUtility.CalculateZoomToFitRatio(ViewsetPreview.ViewsetSize, canvasRect.Size);
            // Centres the scaled layout. For example, with the canvas at X 2, 364 wide, a layout
            // 1000 wide and a factor of 0.3: X = 2 + (364 - 300) / 2 = 34.
            PointF viewsetPoint = new PointF(canvasRect.X + (canvasRect.Width - (ViewsetPreview.ViewsetSize.Width * scaleFactor)) / 2,
                canvasRect.Y + (canvasRect.Height - (ViewsetPreview.ViewsetSize.Height * scaleFactor)) / 2);
            for (int i = 0; i < ViewsetPreview.AssetRects.Length; i++)
            {
                Rectangle rect = ViewsetPreview.AssetRects[i];
                RectangleF assetRect = new RectangleF(viewsetPoint.X + (rect.X * scaleFactor), viewsetPoint.Y + (rect.Y * scaleFactor), rect.Width * scaleFactor, rect.Height * scaleFactor);
                // The index found in AssetPreviews is also the list item index, and the frame
                // color is read from it.
                int index = Array.FindIndex(AssetPreviews, p => p != null && p.Guid == ViewsetMetadata.AssetGuids[i]);
                // A shot whose preview has not arrived gets no cache entry, so clicks pass through
                // it.
                if (index == -1)
                    continue;
                _thumbRectCache[AssetPreviews[index].Guid] = Rectangle.Round(assetRect);
                if (AssetPreviews[index].PreviewImage != null)
                    PaintUtility.DrawBitmapInsideRectangle(e.Graphics, AssetPreviews[index].PreviewImage, assetRect, false);
                // Gold marks checked shots and blue marks unchecked ones.
                using (Pen pen = new Pen(checkedListBoxAssets.GetItemChecked(index) ? Color.Gold : Color.FromArgb(68, 152, 216)))
                    e.Graphics.DrawRectangle(pen, assetRect.X, assetRect.Y, assetRect.Width, assetRect.Height);
            }
            // The loading text shows only until the first preview arrives.
            if (AssetPreviews.All(p => p == null))
                PaintUtility.DrawTextInsideControl(e.Graphics, panelViewset, Resources.StringLoading);
        }

        private void panelViewset_MouseClick(object sender, MouseEventArgs e)
        {
            // Only left clicks that land on a drawn asset rectangle are handled.
            if (e.Button != MouseButtons.Left || _thumbRectCache.Any(t => t.Value.Contains(e.Location)) == false)
            {
                return;
            }

            // Get the last element in the Dictionary that contains the mouse click point
            string thumbClickGuid = _thumbRectCache.Where(t => t.Value.Contains(e.Location)).Last().Key;

            // Maps the Guid back to its list index, so the click toggles the same check state that
            // GetCheckedAssets reads.
            ConnectorMetadata thumbClickAsset = SelectableAssets.First(a => a.Guid == thumbClickGuid);
            int thumbClickIndex = Array.IndexOf(SelectableAssets, thumbClickAsset);

            checkedListBoxAssets.SetItemChecked(thumbClickIndex, !checkedListBoxAssets.GetItemChecked(thumbClickIndex));
            // If the index changes, SelectedIndexChanged updates the caption and preview panel and
            // raises PreviewRequested.
            checkedListBoxAssets.SelectedIndex = thumbClickIndex;
            panelViewset.Invalidate();
        }

        private void panelPreview_Paint(object sender, PaintEventArgs e)
        {
            // This is null both when no row is selected and when the row's preview has not
            // arrived.
            ConnectorPreview assetPreview = checkedListBoxAssets.SelectedIndex == -1 ? null : AssetPreviews[checkedListBoxAssets.SelectedIndex];

            PaintUtility.SetHighQualityPaint(e.Graphics);

            if (assetPreview == null)
            {
                PaintUtility.DrawTextInsideControl(e.Graphics, panelPreview, Resources.StringLoading);
                return;
            }

            // A preview that arrived without an image is shown as a load failure.
            if (assetPreview.PreviewImage == null)
            {
                PaintUtility.DrawTextInsideControl(e.Graphics, panelPreview, Resources.StringCouldNotLoadError);
                return;
            }

            PaintUtility.DrawBitmapInsideRectangle(e.Graphics, assetPreview.PreviewImage, panelPreview.ClientRectangle, false);
        }

        private void buttonSelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < checkedListBoxAssets.Items.Count; i++)
            {
                checkedListBoxAssets.SetItemChecked(i, true);
            }
            // The panel's frames reflect check state, so the panel is repainted after the bulk
            // change.
            panelViewset.Invalidate();
        }

        private void buttonClearAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < checkedListBoxAssets.Items.Count; i++)
            {
                checkedListBoxAssets.SetItemChecked(i, false);
            }
            panelViewset.Invalidate();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Closes without setting DialogResult; the chosen assets are read through
            // GetCheckedAssets.
            Close();
        }

        #endregion
    }
}
