/*
 * Turns a packed DIB in unmanaged memory into a GDI+ Bitmap. DibToBmp reads the header at the
 * pointer and finds the colour table right after the header. It finds the pixel rows after the
 * table and builds a temporary bitmap over them. AssignColorPalette fills that bitmap's palette,
 * and DibToBmp returns a clone that is flipped upright when the rows are stored bottom-up.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Automator.Utility
{
	/// <summary>
	/// Pack = 2 keeps the eleven fields at their 40-byte BITMAPINFOHEADER offsets, so
	/// PtrToStructure can read the header straight from DIB memory.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 2)]
	public struct BitmapInfoHeader
	{
		public const int BiRgb = 0;

        public int Size;
		public int Width;
		public int Height;
		public short Planes;
		public short BitCount;
		public int Compression;
		public int SizeImage;
		public int PelsPerMeterX;
		public int PelsPerMeterY;
		public int ClrUsed;
		public int ClrImportant;

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct RgbQuad
		{
			public byte Blue;
			public byte Green;
			public byte Red;
			public byte Reserved;
		}

		public static Bitmap DibToBmp(IntPtr dibPtr)
		{
			var header = (BitmapInfoHeader)Marshal.PtrToStructure(dibPtr, typeof (BitmapInfoHeader));
			if (header.Compression != BiRgb)
			{
				throw new Exception("Cannot convert a compressed or bit field DIB.");
			}
			PixelFormat pf;
			switch (header.BitCount)
			{
				case 1:
					pf = PixelFormat.Format1bppIndexed;
					// A zero ClrUsed means a full table of 2 to the bit count entries; the value
					// then decides where the pixel bits start.
					if (header.ClrUsed == 0)
					{
						header.ClrUsed = 2;
					}
					break;
				case 4:
					pf = PixelFormat.Format4bppIndexed;
					if (header.ClrUsed == 0)
					{
						header.ClrUsed = 16;
					}
					break;
				case 8:
					pf = PixelFormat.Format8bppIndexed;
					if (header.ClrUsed == 0)
					{
						header.ClrUsed = 256;
					}
					break;
				case 16:
					pf = PixelFormat.Format16bppRgb555;
					break;
				case 24:
					pf = PixelFormat.Format24bppRgb;
					break;
				case 32:
					pf = PixelFormat.Format32bppRgb;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
            IntPtr pPalette = new IntPtr((dibPtr.ToInt64() + header.Size));
            IntPtr pBits = new IntPtr((pPalette.ToInt64() + header.ClrUsed * 4));
			// Rows are padded to 4 bytes: width 10 at 24 bits gives (240 + 7) / 8 = 30 bytes,
			// rounded up to 32.
			int lineSize = ((header.Width * header.BitCount + 7) / 8);
			if (lineSize % 4 != 0)
			{
				lineSize += 4 - lineSize % 4;
			}
			var temp = new Bitmap(header.Width, Math.Abs(header.Height), lineSize, pf, pBits);
			if (header.ClrUsed != 0)
			{
                AssignColorPalette(temp, pPalette);
			}
			var bmp = (Bitmap) temp.Clone();
			temp.Dispose();
			// A positive height marks bottom-up rows; Rotate180FlipX amounts to a vertical flip,
			// which puts the first row on top.
			if (header.Height > 0)
			{
				bmp.RotateFlip(RotateFlipType.Rotate180FlipX);
			}
			return bmp;
		}

		private static void AssignColorPalette(Bitmap bmp, IntPtr colors)
		{
			var pal = bmp.Palette;
			for (int i = 0; i < pal.Entries.Length; ++i)
			{
				var color = (RgbQuad) Marshal.PtrToStructure(new IntPtr(colors.ToInt64() + i * Marshal.SizeOf(typeof (RgbQuad))), typeof (RgbQuad));
				pal.Entries[i] = Color.FromArgb(color.Red, color.Green, color.Blue);
			}
			// Palette returns a copy, so the edited entries take effect only when assigned back.
			bmp.Palette = pal;
		}
	}
}
