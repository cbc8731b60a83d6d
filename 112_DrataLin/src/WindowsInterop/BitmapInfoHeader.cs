/*
 * Turns an unmanaged device-independent bitmap, given as a pointer to its header, into a managed
 * Bitmap. DibToBmp reads the header, rejects compressed formats, picks a pixel format from the bit
 * depth, and finds the color table and pixel bits that follow the header. It wraps the bits in a
 * temporary Bitmap, fills the palette through AssignColorPalette for indexed depths, and returns a
 * clone flipped upright when rows are stored bottom-up.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DrataLin.WindowsInterop
{
    #region BitmapInfoHeader struct

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal struct BitmapInfoHeader
    {
        internal const int BiRgb = 0;

        internal int Size;
        internal int Width;
        internal int Height;
        internal short Planes;
        internal short BitCount;
        internal int Compression;
        internal int SizeImage;
        internal int PelsPerMeterX;
        internal int PelsPerMeterY;
        internal int ClrUsed;
        internal int ClrImportant;

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct RgbQuad
        {
            internal byte Blue;
            internal byte Green;
            internal byte Red;
            internal byte Reserved;
        }

        internal static Bitmap DibToBmp(IntPtr dibPtr)
        {
            var bitmapInfoHeader = (BitmapInfoHeader)Marshal.PtrToStructure(dibPtr, typeof(BitmapInfoHeader));

            if (bitmapInfoHeader.Compression != BiRgb)
                throw new Exception("Cannot convert a compressed or bit field DIB.");

            PixelFormat pixelFormat;
            switch (bitmapInfoHeader.BitCount)
            {
                case 1:
                    pixelFormat = PixelFormat.Format1bppIndexed;
                    // A zero ClrUsed means the table holds the full 2^BitCount entries; setting it
                    // here makes the bits offset below skip the whole table.
                    if (bitmapInfoHeader.ClrUsed == 0)
                        bitmapInfoHeader.ClrUsed = 2;
                    break;
                case 4:
                    pixelFormat = PixelFormat.Format4bppIndexed;
                    if (bitmapInfoHeader.ClrUsed == 0)
                        bitmapInfoHeader.ClrUsed = 16;
                    break;
                case 8:
                    pixelFormat = PixelFormat.Format8bppIndexed;
                    if (bitmapInfoHeader.ClrUsed == 0)
                        bitmapInfoHeader.ClrUsed = 256;
                    break;
                case 16:
                    pixelFormat = PixelFormat.Format16bppRgb555;
                    break;
                case 24:
                    pixelFormat = PixelFormat.Format24bppRgb;
                    break;
                case 32:
                    pixelFormat = PixelFormat.Format32bppRgb;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The table starts after the header, whose length is its own Size field, with 4 bytes
            // per entry: Size 40 and 256 colors put the bits at byte 40 + 1024 = 1064.
            var colors = new IntPtr(dibPtr.ToInt64() + bitmapInfoHeader.Size);
            var bits = new IntPtr(colors.ToInt64() + bitmapInfoHeader.ClrUsed * 4);

            // Rounds bits per row up to whole bytes, then pads to a multiple of 4: Width 10 at 24
            // bpp gives (240 + 7) / 8 = 30, padded to 32.
            int stride = (bitmapInfoHeader.Width * bitmapInfoHeader.BitCount + 7) / 8;
            if (stride % 4 != 0)
                stride += 4 - stride % 4;

            Bitmap bmp;
            using (var bmp2 = new Bitmap(bitmapInfoHeader.Width, Math.Abs(bitmapInfoHeader.Height), stride, pixelFormat, bits))
            {
                // Only indexed depths get ClrUsed set above, so 16-, 24- and 32-bit images skip
                // the palette unless their header lists colors.
                if (bitmapInfoHeader.ClrUsed != 0)
                    AssignColorPalette(bmp2, colors);
                bmp = (Bitmap)bmp2.Clone();
            }

            // Positive Height marks bottom-up rows; Rotate180FlipX amounts to a vertical flip,
            // putting the first stored row at the bottom.
            if (bitmapInfoHeader.Height > 0)
                bmp.RotateFlip(RotateFlipType.Rotate180FlipX);
            return bmp;
        }

        private static void AssignColorPalette(Image bmp, IntPtr colors)
        {
            var palette = bmp.Palette;

            for (var i = 0; i < palette.Entries.Length; i++)
            {
                var quad = (RgbQuad)Marshal.PtrToStructure(
                    new IntPtr(colors.ToInt64() + i * Marshal.SizeOf(typeof(RgbQuad))),
                    typeof(RgbQuad));

                // The reserved byte is ignored; the three-argument FromArgb makes every entry
                // fully opaque.
                palette.Entries[i] = Color.FromArgb(quad.Red, quad.Green, quad.Blue);
            }
            // Palette returns a copy, so the edited entries take effect only once it is assigned
            // back.
            bmp.Palette = palette;
        }
    }

    #endregion BitmapInfoHeader struct
}
