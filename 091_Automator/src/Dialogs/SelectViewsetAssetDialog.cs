/*
 * Lets the user pick one asset, in one of two modes chosen by whether the viewset preview has
 * asset rectangles. Viewset mode shrinks the window to one panel that draws each thumbnail at its
 * rectangle; clicking a thumbnail selects it and closes the dialog. List mode shows a list box and
 * the selected asset's diagnostic image. The dialog loads nothing itself: it raises
 * PreviewRequested or DiagnosticRequested and receives results through SetRequestedPreview and
 * SetRequestedDiagnostic. SetSelectableAssets must run before the lookups and painting, because
 * they read the arrays it fills.
 */
using Automator.Connector;
using Automator.Utility;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Automator.Dialogs
{
    public partial class SelectViewsetAssetDialog : Form
    {
        public event EventHandler PreviewRequested;

        public event EventHandler DiagnosticRequested;

        public DiagnosticDialog DiagnosticDialog { get; set; }

        /// <summary>
        /// Maps each asset Guid to the rounded screen rectangle of its thumbnail from the last
        /// viewset paint. Assets whose preview has not arrived get no entry, so they cannot be
        /// clicked.
        /// </summary>
        private readonly Dictionary<string, Rectangle> _thumbRectCache = new Dictionary<string, Rectangle>();

        private ConnectorMetadata ViewsetMetadata { get; set; }

        private ConnectorPreview ViewsetPreview { get; set; }

        private ConnectorMetadata[] SelectableAssets { get; set; }

        /// <summary>
        /// Slot i holds the preview for SelectableAssets[i] once it is delivered, and stays null
        /// until then.
        /// </summary>
        private ConnectorPreview[] AssetPreviews { get; set; }

        private ConnectorDiagnostic Diagnostic { get; set; }

        public SelectViewsetAssetDialog()
        {
            // DoubleBuffered is protected on Control, so the calls below set it by reflection to
            // stop the panels flickering on each Invalidate.
            InitializeComponent();

            // Try to set double buffering on the panels
            typeof(Panel).InvokeMember("DoubleBuffered",
                BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty, null,
                panelViewset, new object[] { true });
            typeof(Panel).InvokeMember("DoubleBuffered",
                BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty, null,
                panelPreview, new object[] { true });
        }

        /// <summary>
        /// Needs a non-empty asset array and, when selectedGuid is given, an asset with that Guid;
        /// otherwise the final First call throws. Setting SelectedIndex raises
        /// SelectedIndexChanged, which in list mode requests the first diagnostic.
        /// </summary>
        public void SetSelectableAssets(ConnectorMetadata viewsetMetadata, ConnectorPreview viewsetPreview,
            ConnectorMetadata[] selectableAssets, string selectedGuid)
        {
            ViewsetMetadata = viewsetMetadata;
            ViewsetPreview = viewsetPreview;
            SelectableAssets = selectableAssets;
            AssetPreviews = new ConnectorPreview[SelectableAssets.Length];

            // Show the viewset by default if we can
            if (ViewsetPreview?.AssetRects != null)
            {
                panelViewset.Visible = true;
                panelPreview.Visible = false;
                listBoxAssets.Visible = false;

                // Resize the window
                Width -= ClientSize.Width - (panelViewset.Right + 12);

                // With the designer sizes the panel ends at 488, so the client width becomes 500
                // with 12-pixel margins on both sides. The button goes to (500 - 75) / 2 = 212, 12
                // pixels below the panel at 374, and the height then trims to 12 pixels below the
                // button.
                buttonOK.Left = (ClientSize.Width - buttonOK.Width) / 2;
                buttonOK.Top = panelViewset.Bottom + 12;
                Height -= ClientSize.Height - (buttonOK.Bottom + 12);

                // Notify the preview request and let someone handle it
                PreviewRequested?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                panelViewset.Visible = false;
                panelPreview.Visible = true;
                listBoxAssets.Visible = true;
            }

            // Add the assets to the list box too
            foreach (var a in selectableAssets)
            {
                // Items are added in SelectableAssets order, so a list index is also an array
                // index. The tooth suffix is added only when tooth numbers are recorded.
                var text = a.AcquisitionDate.ToLocalTime().ToShortDateString();
                if (a.ToothNumbers.Length > 0)
                    text += " #" + ToothUtility.GetStringForTeeth(a.ToothNumbers, false);
                listBoxAssets.Items.Add(text);
            }

            // Select the passed in asset guid (or the newest item by default)
            listBoxAssets.SelectedIndex = string.IsNullOrEmpty(selectedGuid)
                ? Array.IndexOf(SelectableAssets, SelectableAssets.OrderByDescending(m => m.AcquisitionDate).First())
                : Array.IndexOf(SelectableAssets, SelectableAssets.First(a => a.Guid == selectedGuid));
        }

        /// <summary>
        /// Returns an empty array in list mode, so thumbnails are requested only when the viewset
        /// panel will draw them.
        /// </summary>
        public ConnectorMetadata[] GetRequestedPreviewMetadata()
        {
            var requestedPreviewMetadata = new List<ConnectorMetadata>();

            if (ViewsetPreview?.AssetRects != null)
                foreach (var asset in SelectableAssets)
                    requestedPreviewMetadata.Add(asset);

            return requestedPreviewMetadata.ToArray();
        }

        /// <summary>
        /// Throws if no selectable asset has the preview's Guid. Nothing is repainted here; the
        /// thumbnail appears on the next viewset paint.
        /// </summary>
        public void SetRequestedPreview(ConnectorPreview preview)
        {
            var meta = SelectableAssets.First(a => a.Guid == preview.Guid);
            var index = Array.IndexOf(SelectableAssets, meta);
            AssetPreviews[index] = preview;
        }

        public ConnectorMetadata GetRequestedDiagnosticMetadata()
        {
            return GetSelectedAsset();
        }

        /// <summary>
        /// Accepts the diagnostic only if it matches the selected asset's connector and Guid, so a
        /// result for an item the user has since left is dropped.
        /// </summary>
        public void SetRequestedDiagnostic(ConnectorDiagnostic diagnostic)
        {
            var selectedAsset = GetSelectedAsset();
            if (selectedAsset != null && selectedAsset.ConnectorGuid == diagnostic.ConnectorGuid &&
                selectedAsset.Guid == diagnostic.Guid)
            {
                Diagnostic = diagnostic;
                Invalidate(true);
            }
        }

        public ConnectorMetadata GetSelectedAsset()
        {
            return listBoxAssets.SelectedIndex == -1 ? null : SelectableAssets[listBoxAssets.SelectedIndex];
        }

        private void listBoxAssets_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            buttonOK.PerformClick();
        }

        private void listBoxAssets_SelectedIndexChanged(object sender, EventArgs e)
        {
            Diagnostic = null;

            // Viewset mode only needs the gold highlight moved. List mode shows a per-asset
            // diagnostic, so it repaints without the old image and requests a new one.
            if (ViewsetPreview?.AssetRects != null)
            {
                panelViewset.Invalidate();
            }
            else
            {
                panelPreview.Invalidate();
                DiagnosticRequested?.Invoke(this, EventArgs.Empty);
            }
        }

        private void panelViewset_Paint(object sender, PaintEventArgs e)
        {
            if (ViewsetPreview?.AssetRects == null)
                return;

            PaintUtility.SetHighQualityPaint(e.Graphics);

            _thumbRectCache.Clear();
            var selectedAsset = GetSelectedAsset();

            // See where we should paint our image
            var canvasRect = panelViewset.ClientRectangle;
            // Example: the 476 x 319 client area becomes 472 x 315 at (2, 2); if the scaled
            // viewset is 400 wide, it starts at X = 2 + (472 - 400) / 2 = 38.
            canvasRect.Inflate(-2, -2);
            var scaleFactor = PaintUtility.CalculateZoomToFitRatio(ViewsetPreview.ViewsetSize, canvasRect.Size);
            var viewsetPoint = new PointF(canvasRect.X + (canvasRect.Width - (ViewsetPreview.ViewsetSize.Width * scaleFactor)) / 2,
                canvasRect.Y + (canvasRect.Height - (ViewsetPreview.ViewsetSize.Height * scaleFactor)) / 2);

            // Loop through our rect info and downloaded images
            for (var i = 0; i < ViewsetPreview.AssetRects.Length; i++)
            {
                var rect = ViewsetPreview.AssetRects[i];
                var assetRect = new RectangleF(viewsetPoint.X + (rect.X * scaleFactor), viewsetPoint.Y + (rect.Y * scaleFactor), rect.Width * scaleFactor, rect.Height * scaleFactor);
                // AssetRects and AssetGuids pair by position. A rectangle whose preview has not
                // arrived is neither drawn nor outlined.
                var preview = AssetPreviews.FirstOrDefault(p => p != null && p.Guid == ViewsetMetadata.AssetGuids[i]);
                if (preview != null)
                {
                    _thumbRectCache.Add(preview.Guid, Rectangle.Round(assetRect));

                    if (preview.PreviewImage != null)
                        PaintUtility.DrawBitmapInsideRectangle(e.Graphics, preview.PreviewImage, assetRect, false);
                    else
                    {
                        // A preview with no image still counts as loaded: it gets a red X and
                        // stays clickable.
                        var noImageText = "X";
                        var noImageSize = e.Graphics.MeasureString(noImageText, Font);
                        e.Graphics.DrawString(noImageText, Font, Brushes.Red,
                            (assetRect.X + ((assetRect.Width - noImageSize.Width) / 2)),
                            (assetRect.Y + ((assetRect.Height - noImageSize.Height) / 2)));
                    }

                    if (selectedAsset?.Guid == preview.Guid)
                    {
                        e.Graphics.DrawRectangle(Pens.Gold, assetRect.X, assetRect.Y, assetRect.Width, assetRect.Height);
                    }
                    else
                        using (var pen = new Pen(Color.FromArgb(68, 152, 216)))
                            e.Graphics.DrawRectangle(pen, assetRect.X, assetRect.Y, assetRect.Width, assetRect.Height);
                }
            }

            if (AssetPreviews.All(p => p == null))
            {
                var loadingTest = Properties.Resources.StringLoading;
                var loadingSize = e.Graphics.MeasureString(loadingTest, Font);
                e.Graphics.DrawString(loadingTest, Font, Brushes.White, (panelViewset.ClientSize.Width - loadingSize.Width) / 2,
                    (panelViewset.ClientSize.Height - loadingSize.Height) / 2);
            }
        }

        private void panelViewset_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || !_thumbRectCache.Any(t => t.Value.Contains(e.Location)))
                return;

            // Rectangles are cached in paint order, so where two overlap, Last picks the thumbnail
            // drawn on top.
            var thumbClickGuid = _thumbRectCache.Last(t => t.Value.Contains(e.Location)).Key;
            var asset = SelectableAssets.First(a => a.Guid == thumbClickGuid);
            var position = Array.IndexOf(SelectableAssets, asset);
            listBoxAssets.SelectedIndex = position;
            buttonOK.PerformClick();
        }

        private void panelPreview_Paint(object sender, PaintEventArgs e)
        {
            PaintUtility.SetHighQualityPaint(e.Graphics);

            // With no diagnostic, the error text shows when connectors are idle and the loading
            // text while they are busy. DiagnosticDialog must be set before this panel paints.
            if (Diagnostic == null)
            {
                PaintUtility.DrawTextInsideControl(e.Graphics, panelPreview,
                    DiagnosticDialog.ConnectorManager.AreConnectorsIdle
                        ? Properties.Resources.StringCouldNotLoadError
                        : Properties.Resources.StringLoading);
            }
            else if (Diagnostic.DiagnosticImage == null)
            {
                PaintUtility.DrawTextInsideControl(e.Graphics, panelPreview,
                    Properties.Resources.StringCouldNotLoadError);
            }
            else
                PaintUtility.DrawBitmapInsideRectangle(e.Graphics, Diagnostic.DiagnosticImage,
                    panelPreview.ClientRectangle, false);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
