/*
 * Groups three bitmaps, one launcher item type and a Resized flag as settable properties, with no
 * behaviour of its own.
 */
using System.Drawing;

namespace Launcher
{
    /// <summary>
    /// WorkingModel
    /// </summary>
    class WorkingModel
    {
        public Bitmap FullBitmap { get; set; }
        public Bitmap BitmapForResizing { get; set; }
        public Bitmap TestBitmap { get; set; }
        public ImageHighlighter.AppLauncherItems ItemType { get; set; }
        public bool Resized { get; set; }
    }
}
