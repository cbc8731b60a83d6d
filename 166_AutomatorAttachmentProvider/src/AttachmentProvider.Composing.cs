using System.Drawing;
using System.Linq;
using Automator.Connector;
using Automator.Utility;

namespace Automator.AttachmentProvider
{
    public partial class AttachmentProvider
    {
        /// <summary>
        /// Composes a viewset into one image: each component image (its cached diagnostic image,
        /// else its cached preview) is drawn into the rectangle that the viewset preview gives it,
        /// AssetRects matching AssetGuids by index, on a canvas of the viewset's size. The result is
        /// kept under the viewset's key for GetData. Without a viewset preview nothing is composed.
        /// </summary>
        private void GetComposedData(ConnectorMetadata viewset)
        {
            var viewsetPair = new ConnectorAssetPair(viewset.ConnectorGuid, viewset.Guid);
            var viewsetPreview = ConnectorManager.GetCachedPreview(viewsetPair);
            if (viewsetPreview?.AssetRects == null)
            {
                Logger.LogError("No viewset preview to compose the exam from.");
                return;
            }

            var size = viewsetPreview.ViewsetSize.IsEmpty ? viewsetPreview.PreviewImage.Size : viewsetPreview.ViewsetSize;
            var composed = new Bitmap(size.Width, size.Height);
            using (var graphics = Graphics.FromImage(composed))
            {
                graphics.Clear(Color.Black);
                PaintUtility.SetHighQualityPaint(graphics);
                for (var index = 0; index < viewset.AssetGuids.Length && index < viewsetPreview.AssetRects.Length; index++)
                {
                    var pair = new ConnectorAssetPair(viewset.ConnectorGuid, viewset.AssetGuids[index]);
                    var image = ConnectorManager.HasCachedDiagnostic(pair) ? ConnectorManager.GetCachedDiagnostic(pair).DiagnosticImage : null;
                    if (image == null && ConnectorManager.HasCachedPreview(pair))
                    {
                        image = ConnectorManager.GetCachedPreview(pair).PreviewImage;
                    }

                    if (image == null)
                    {
                        Logger.LogWarning($"No image for viewset asset {viewset.AssetGuids[index]}.");
                        continue;
                    }

                    PaintUtility.DrawBitmapInsideRectangle(graphics, image, viewsetPreview.AssetRects[index], true);
                }
            }

            var key = PairToKey(viewsetPair);
            if (_keyComposedDictionary.TryGetValue(key, out var previous))
            {
                previous?.Dispose();
            }

            _keyComposedDictionary[key] = composed;
            Logger.LogInfo($"Composed {viewset.AssetGuids.Length} images for viewset {viewset.Guid}.");
        }
    }
}
