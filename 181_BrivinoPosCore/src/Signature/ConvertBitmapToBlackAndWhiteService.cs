/*
 * Converts a bitmap to a 1-bit-per-pixel image of the same size. Only fully opaque pure white
 * pixels, with A, R, G and B all 255, get their bit set, which the code's comments call white.
 * Every other pixel, including transparent or near-white ones, gets its bit cleared. The target's
 * bits are locked once, written pixel by pixel through SetIndexedPixel, and unlocked before the
 * bitmap is returned, while the source is only read.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Brivino.Pos.Core.Signature
{
    public class ConvertBitmapToBlackAndWhiteService
    {
        public Bitmap ConvertToBlackAndWhite(Bitmap bitmap)
        {
            var grayScaleBitmap = new Bitmap(bitmap.Size.Width, bitmap.Size.Height, PixelFormat.Format1bppIndexed);

            var bitmapData = grayScaleBitmap.LockBits(
                new Rectangle(0, 0, grayScaleBitmap.Width, grayScaleBitmap.Height),
                ImageLockMode.ReadWrite, grayScaleBitmap.PixelFormat);
            for (int h = 0; h < bitmap.Size.Height; h++)
            {
                for (int w = 0; w < bitmap.Size.Width; w++)
                {
                    Color c = bitmap.GetPixel(w, h);
                    if (c.A == 255 && c.B == 255 && c.G == 255 && c.R == 255)
                    {
                        // set pixel to white
                        SetIndexedPixel(w, h, bitmapData, true);
                    }
                    else
                    {
                        // set pixel to black
                        SetIndexedPixel(w, h, bitmapData, false);
                    }
                }
            }
            grayScaleBitmap.UnlockBits(bitmapData);

            return grayScaleBitmap;
        }

        private unsafe void SetIndexedPixel(int x, int y, BitmapData bmd, bool pixel)
        {
            byte* scan0 = (byte*)bmd.Scan0.ToPointer();
            // Each row starts Stride bytes after the previous one and packs 8 pixels per byte,
            // high bit first. For example, x = 10 gives byte x >> 3 = 1 and mask 0x80 >> 2 = 0x20.
            var offset = (y * bmd.Stride) + (x >> 3);
            byte mask = (byte)(0x80 >> (x & 0x7));

            if (pixel)
            {
                // Set the pixel
                scan0[offset] |= mask;
            }
            else
            {
                // Clear the pixel
                scan0[offset] &= (byte)(mask ^ 0xff);
            }
        }
    }
}
