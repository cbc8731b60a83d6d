using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Automator.Connector;
using Automator.Sydatra;

namespace Automator.Controls
{
    /// <summary>
    /// Pages of preview tiles for the current patient's assets that pass the filter, newest first.
    /// Previews that the connectors have not yet sent are asked for with RequestUncachedPreviews.
    /// </summary>
    public class PreviewPanel : UserControl
    {
        const int TileMargin = 4;

        ConnectorManager _connectorManager;
        SydatraClient _sydatraClient;
        readonly List<ConnectorAssetPair> _selected = new List<ConnectorAssetPair>();
        readonly List<KeyValuePair<Rectangle, ConnectorMetadata>> _tiles = new List<KeyValuePair<Rectangle, ConnectorMetadata>>();

        public PreviewPanel()
        {
            DoubleBuffered = true;
            ForeColor = Color.White;
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Pelnero.Patient Patient { get; set; }
        public bool AllowPreviewSelection { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FilterConnector { get; set; } = string.Empty;
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AssetCategory[] FilterCategories { get; set; } = new AssetCategory[0];
        /// <summary>The newer bound of the date filter.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime FilterStartDate { get; set; } = DateTime.MaxValue;
        /// <summary>The older bound of the date filter.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime FilterEndDate { get; set; } = DateTime.MinValue;
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool FilterAI { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PreviewPage { get; set; }
        [Browsable(false)]
        public int TotalPages { get; private set; }

        public event EventHandler RequestUncachedPreviews;
        public event EventHandler PreviewPagesUpdated;
        public event EventHandler<ConnectorAssetPair> PreviewClick;
        public event EventHandler<ConnectorAssetPair> PreviewDoubleClick;

        public void InitializePreviewPanel(LicenseManager licenseManager, ConnectorManager connectorManager, SydatraClient sydatraClient)
        {
            _connectorManager = connectorManager;
            _sydatraClient = sydatraClient;
        }

        int TileSize => Math.Max(16, ClientSize.Height - 2 * TileMargin);
        int TilesPerPage => Math.Max(1, (ClientSize.Width - TileMargin) / (TileSize + TileMargin));

        /// <summary>
        /// The assets that pass the filter: single assets only, the chosen source, any of the chosen
        /// categories, acquired between the two dates, and with AI models when FilterAI is set.
        /// </summary>
        ConnectorMetadata[] FilteredMetadata
        {
            get
            {
                if (Patient == null || _connectorManager == null)
                {
                    return new ConnectorMetadata[0];
                }
                return _connectorManager.ConnectorMetadata.Where(m => !m.IsAssetViewset &&
                    (string.IsNullOrEmpty(FilterConnector) || m.ConnectorGuid == FilterConnector) &&
                    m.Categories.Intersect(FilterCategories).Any() &&
                    m.AcquisitionDate <= FilterStartDate && m.AcquisitionDate >= FilterEndDate &&
                    (!FilterAI || (_sydatraClient != null && _sydatraClient.GetAvailableModels(m).Length > 0)))
                    .OrderByDescending(m => m.AcquisitionDate).ToArray();
            }
        }

        /// <summary>
        /// Recounts the pages, keeps the current page within them (page 1 when there are any) and
        /// asks for the previews of the page that are not cached.
        /// </summary>
        public void UpdatePreviewPages()
        {
            ConnectorMetadata[] all = FilteredMetadata;
            TotalPages = (all.Length + TilesPerPage - 1) / TilesPerPage;
            PreviewPage = TotalPages == 0 ? 0 : Math.Min(Math.Max(PreviewPage, 1), TotalPages);
            PreviewPagesUpdated?.Invoke(this, EventArgs.Empty);
            Invalidate();
            if (UncachedPreviews.Length > 0)
            {
                RequestUncachedPreviews?.Invoke(this, EventArgs.Empty);
            }
        }

        ConnectorMetadata[] PageMetadata =>
            PreviewPage < 1 ? new ConnectorMetadata[0] : FilteredMetadata.Skip((PreviewPage - 1) * TilesPerPage).Take(TilesPerPage).ToArray();

        public ConnectorAssetPair[] UncachedPreviews =>
            PageMetadata.Select(m => new ConnectorAssetPair(m.ConnectorGuid, m.Guid)).Where(p => !_connectorManager.HasCachedPreview(p)).ToArray();

        public ConnectorAssetPair[] SelectedPreviews => _selected.ToArray();

        public void SelectPreview(ConnectorAssetPair pair)
        {
            if (!_selected.Contains(pair)) _selected.Add(pair);
            Invalidate();
        }

        public void DeselectPreview(ConnectorAssetPair pair)
        {
            _selected.Remove(pair);
            Invalidate();
        }

        public void ClearPreviewSelection()
        {
            _selected.Clear();
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (_connectorManager != null) UpdatePreviewPages();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            _tiles.Clear();
            if (_connectorManager == null)
            {
                return;
            }
            ConnectorMetadata[] page = PageMetadata;
            for (int i = 0; i < page.Length; i++)
            {
                ConnectorMetadata metadata = page[i];
                var tile = new Rectangle(TileMargin + i * (TileSize + TileMargin), TileMargin, TileSize, TileSize);
                _tiles.Add(new KeyValuePair<Rectangle, ConnectorMetadata>(tile, metadata));
                var pair = new ConnectorAssetPair(metadata.ConnectorGuid, metadata.Guid);
                Bitmap image = _connectorManager.HasCachedPreview(pair) ? _connectorManager.GetCachedPreview(pair).PreviewImage : null;
                if (image != null)
                {
                    e.Graphics.DrawImage(image, tile);
                }
                else
                {
                    TextRenderer.DrawText(e.Graphics, Properties.Resources.StringLoading, Font, tile, ForeColor,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
                if (_selected.Contains(pair))
                {
                    using (var pen = new Pen(Color.LightBlue, 3))
                    {
                        e.Graphics.DrawRectangle(pen, tile);
                    }
                }
            }
        }

        ConnectorAssetPair HitTest(Point location)
        {
            foreach (var tile in _tiles)
            {
                if (tile.Key.Contains(location))
                {
                    return new ConnectorAssetPair(tile.Value.ConnectorGuid, tile.Value.Guid);
                }
            }
            return null;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            ConnectorAssetPair pair = HitTest(e.Location);
            if (pair != null) PreviewClick?.Invoke(this, pair);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ConnectorAssetPair pair = HitTest(e.Location);
            if (pair != null) PreviewDoubleClick?.Invoke(this, pair);
        }
    }
}
