/*
 * Loads, copies, resizes and converts System.Drawing bitmaps, with a focus on 24-bit RGB and 8-bit
 * gray-palette images. Loading ends in CopyBitmap, which copies the pixels row by row into a new
 * bitmap so the loaded one can be disposed. On NT 6.1, 8-bit indexed JPEG or TIFF files are first
 * decoded through WPF and re-read as PNG. Grayscale conversion first brings the source to 24-bit.
 * It then writes one luma byte per pixel under an identity gray palette, which
 * IsImage8BppIndexedGray recognises.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;
using Encoder = System.Drawing.Imaging.Encoder;

namespace Automator.Utility
{
	/// <summary>
	/// Provides various utilities for working with images.
	/// </summary>
	public static class BitmapUtility
	{
		/// <summary>
		/// Fits the image inside the box and keeps its aspect ratio by dividing by the larger of
		/// the two ratios. For example, 800x600 into 200x200 gives ratios 4 and 3, so the height
		/// becomes 600 / 4 = 150 and the result is 200x150.
		/// </summary>
		public static Size CalculateThumbnailSize(Size imageSize, Size thumbnailSize)
		{
			int thumbWidth = thumbnailSize.Width;
			int thumbHeight = thumbnailSize.Height;
			float ratioWidth = ((float) imageSize.Width) / ((float) thumbnailSize.Width);
			float ratioHeight = ((float) imageSize.Height) / ((float) thumbnailSize.Height);
			if (ratioWidth > ratioHeight)
				thumbHeight = (int) (imageSize.Height / ratioWidth);
			else
				thumbWidth = (int) (imageSize.Width / ratioHeight);
			return new Size(thumbWidth, thumbHeight);
		}

		/// <summary>
		/// Creates a thumbnail and optionally applies grayscale filtering.
		/// </summary>
		public static Bitmap CreateThumbnail(Bitmap bitmap, Size thumbSize, bool grayscale)
		{
			// Draws the source stretched to exactly thumbSize; the aspect ratio is kept only if
			// the size came from CalculateThumbnailSize.
			var thumbnailBitmap = new Bitmap(thumbSize.Width, thumbSize.Height, PixelFormat.Format24bppRgb);
			using (var gr = Graphics.FromImage(thumbnailBitmap))
			{
				gr.DrawImage(bitmap, 0, 0, thumbSize.Width, thumbSize.Height);
			}
			if (grayscale)
			{
				var bitmapTemp = Create8BppIndexedGrayBitmap(thumbnailBitmap);
				// The 24-bit intermediate is no longer needed once the gray copy exists; the
				// caller owns whichever bitmap is returned.
				thumbnailBitmap.Dispose();
				return bitmapTemp;
			}
			return thumbnailBitmap;
		}

		public static Bitmap Create24BppRgbBitmap(Bitmap source)
		{
			if (source.PixelFormat == PixelFormat.Format24bppRgb)
			{
				// Returns a clone rather than source so the caller can always dispose the result,
				// as Create8BppIndexedGrayBitmap does in its using block.
				return (Bitmap)source.Clone();
			}
			var bitmap = new Bitmap(source.Width, source.Height, PixelFormat.Format24bppRgb);
			using (var gr = Graphics.FromImage(bitmap))
			{
				gr.DrawImage(source, 0, 0, bitmap.Width, bitmap.Height);
			}
			return bitmap;
		}

		public static unsafe Bitmap Create8BppIndexedGrayBitmap(Bitmap source)
		{
			if (IsImage8BppIndexedGray(source))
			{
				return (Bitmap)source.Clone();
			}
			var newBitmap = new Bitmap(source.Width, source.Height, PixelFormat.Format8bppIndexed);
			var newPalette = newBitmap.Palette;
			// Entry i is gray level i, so each byte written below is both the palette index and
			// the brightness.
			for (var i = 0; i < 256; i++)
			{
				newPalette.Entries[i] = Color.FromArgb(i, i, i);
			}
			newBitmap.Palette = newPalette;
			using (var bitmap = Create24BppRgbBitmap(source))
			{
				BitmapData bitmapData = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadWrite, bitmap.PixelFormat);
				BitmapData newBitmapData = newBitmap.LockBits(new Rectangle(Point.Empty, newBitmap.Size), ImageLockMode.ReadWrite, newBitmap.PixelFormat);
				byte* ptr = (byte*)(void*)(IntPtr)bitmapData.Scan0;
				byte* ptr2 = (byte*)(void*)(IntPtr)newBitmapData.Scan0;
				if (ptr == (byte*)(void*)IntPtr.Zero || ptr2 == (byte*)(void*)IntPtr.Zero)
				{
					throw new NullReferenceException();
				}
				for (var j = 0; j < bitmapData.Height; j++)
				{
					int k = 0;
					int num = 0;
					while (k < bitmapData.Width)
					{
						// 24-bit pixels lie in memory as blue, green, red, so num + 2 is red. Pure
						// red 255 gives 0.299 * 255 = 76.2, which truncates to 76.
						var gray = 0.299 * ptr[num + 2] + 0.587 * ptr[num + 1] + 0.114 * ptr[num];
						ptr2[k] = (byte)gray;
						k++;
						num += 3;
					}
					// Pointers advance by stride, not width, because rows carry padding.
					ptr += bitmapData.Stride;
					ptr2 += newBitmapData.Stride;
				}
				bitmap.UnlockBits(bitmapData);
				newBitmap.UnlockBits(newBitmapData);
			}
			return newBitmap;
		}

		public static unsafe bool IsImageGray(Bitmap bitmap)
		{
			if (bitmap.PixelFormat != PixelFormat.Format8bppIndexed && bitmap.PixelFormat != PixelFormat.Format24bppRgb &&
				bitmap.PixelFormat != PixelFormat.Format32bppArgb && bitmap.PixelFormat != PixelFormat.Format32bppRgb)
			{
				throw new Exception("Unsupported pixel format!");
			}
			if (bitmap.PixelFormat == PixelFormat.Format8bppIndexed)
			{
				return IsImage8BppIndexedGray(bitmap);
			}
			// Only the first three bytes of each pixel are compared, so the fourth byte of 32-bit
			// formats does not affect the result.
			var bytesOfPixel = bitmap.PixelFormat == PixelFormat.Format24bppRgb ? 3 : 4;
			var result = true;
			var bitmapData = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadWrite, bitmap.PixelFormat);
			var ptr = (byte*)(void*)(IntPtr)bitmapData.Scan0;
			if (ptr == (byte*)(void*)IntPtr.Zero)
			{
				throw new NullReferenceException();
			}
			for (var i = 0; i < bitmapData.Height && result; i++)
			{
				int j = 0;
				int num = 0;
				while (j < bitmapData.Width)
				{
					if (ptr[num] != ptr[num + 1] || ptr[num] != ptr[num + 2])
					{
						result = false;
						// Leaving the inner loop clears result, and the outer loop condition then
						// stops the scan.
						break;
					}
					j++;
					num += bytesOfPixel;
				}
				ptr += bitmapData.Stride;
			}
			bitmap.UnlockBits(bitmapData);
			return result;
		}

		public static bool IsImage8BppIndexedGray(Bitmap bitmap)
		{
			if (bitmap.PixelFormat == PixelFormat.Format8bppIndexed)
			{
				var palette = bitmap.Palette;
				// Only an exact identity palette, where entry i equals (i, i, i), counts as gray.
				for (var i = 0; i < 256; i++)
				{
					if (palette.Entries[i] != Color.FromArgb(i, i, i))
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}

		public static Bitmap LoadBitmapFromFile(string filename)
		{
			var bitmap1 = new Bitmap(filename);
            // On NT 6.1, 8-bit indexed JPEG and TIFF files are decoded again through WPF instead
            // of GDI+.
            if (IsWpfLoadRequired(bitmap1))
            {
                bitmap1.Dispose();
                bitmap1 = LoadBitmapFromFileWpf(filename);
            }
			Bitmap bitmap2 = CopyBitmap(bitmap1);
			bitmap1.Dispose();
			return bitmap2;
		}

		public static Bitmap LoadBitmapFromBytes(byte[] bytes)
		{
			var memoryStream = new MemoryStream(bytes);
			var bitmap1 = new Bitmap(memoryStream);
			Bitmap bitmap2 = CopyBitmap(bitmap1);
			bitmap1.Dispose();
			return bitmap2;
		}

		private static Bitmap LoadBitmapFromFileWpf(string filename)
		{
			var image = new BitmapImage();
			using (var fileStream = File.OpenRead(filename))
			{
				image.BeginInit();
				// OnLoad makes EndInit read the whole image, so the file stream can close before
				// the image is used.
				image.CacheOption = BitmapCacheOption.OnLoad;
				image.StreamSource = fileStream;
				image.EndInit();
				fileStream.Close();
			}
			using (var memoryStream = new MemoryStream())
			{
				// Re-encoding to PNG in memory lets GDI+ read the WPF-decoded frame; a copy is
				// returned because the stream is disposed on leaving.
				var encoder = new PngBitmapEncoder { Frames = { BitmapFrame.Create(image) } };
				encoder.Save(memoryStream);
				using (var bitmap = new Bitmap(memoryStream))
				{
					return CopyBitmap(bitmap);
				}
			}
		}

		/// <summary>
		/// Copies a bitmap by cloning it into a new bitmap with the same pixel format. This is most useful for bitmaps that were misread.
		/// </summary>
		public static unsafe Bitmap CopyBitmap(Bitmap src)
		{
			var dst = new Bitmap(src.Width, src.Height, src.PixelFormat);

			// The palette is copied only when the source has entries, as indexed formats do.
			if (src.Palette.Entries.Length > 0)
			{
				dst.Palette = src.Palette;
			}

			BitmapData srcBd = src.LockBits(new Rectangle(Point.Empty, src.Size), ImageLockMode.ReadWrite, src.PixelFormat);
			BitmapData dstBd = dst.LockBits(new Rectangle(Point.Empty, dst.Size), ImageLockMode.ReadWrite, dst.PixelFormat);

			var scanptrSrc = (byte*) (void*) (IntPtr) srcBd.Scan0;
			var scanptrDst = (byte*) (void*) (IntPtr) dstBd.Scan0;

			for (int y = 0; y < srcBd.Height; y++)
			{
				// Source and destination share size and pixel format, so one destination stride
				// copies a whole row including its padding.
				MoveMemory(scanptrDst, scanptrSrc, dstBd.Stride);
				scanptrSrc += srcBd.Stride;
				scanptrDst += dstBd.Stride;
			}

			src.UnlockBits(srcBd);
			dst.UnlockBits(dstBd);
			return dst;
		}

		private static bool IsWpfLoadRequired(Bitmap src)
		{
            return Environment.OSVersion.Platform == PlatformID.Win32NT &&
                Environment.OSVersion.Version.Major == 6 &&
                Environment.OSVersion.Version.Minor == 1 &&
                src.PixelFormat == PixelFormat.Format8bppIndexed &&
                (
                    src.RawFormat.Guid == ImageFormat.Jpeg.Guid ||
                    src.RawFormat.Guid == ImageFormat.Tiff.Guid
                );
		}

		[DllImport("Kernel32.dll", EntryPoint = "RtlMoveMemory")]
		private static extern unsafe void MoveMemory(void* dst, void* src, int size);
	}
}
