/*
 * Carries a preview bitmap, rectangles and viewset size for one guid.
 */
using System.Drawing;

namespace Automator.Connector
{
    public class AssetPreview
    {
        public string Guid;
        public Bitmap PreviewImage;
        public Rectangle[] AssetRects;
        public Size ViewsetSize;
    }
}
