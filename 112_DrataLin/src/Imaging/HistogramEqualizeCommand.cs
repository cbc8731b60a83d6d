/*
 * Equalizes gray levels in place by building the cumulative share of each byte value over every
 * byte up to the stride. Each value is then mapped to its share scaled to 0–255. The first pass
 * counts and the second rewrites through the table.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace DrataLin.Imaging
{
	internal static class HistogramEqualizeCommand
	{
		public static unsafe void Apply( Bitmap bitmap )
		{
			BitmapData bitmapData = bitmap.LockBits( new Rectangle( Point.Empty, bitmap.Size ), ImageLockMode.ReadWrite, bitmap.PixelFormat );

			float pixelProportion = 1.0f / bitmapData.Height / bitmapData.Stride;
			float[] proportions = new float[256];

			byte* scan0 = (byte*)bitmapData.Scan0;

			// Calculate proportions of each gray level

			for( int y = 0; y < bitmapData.Height; y++ )
			{
				for( int x = 0; x < bitmapData.Stride; x++ )
				{
					proportions[(int)scan0[x]] += pixelProportion;
				}

				scan0 += bitmapData.Stride;
			}


			// Calculate histogram equalized gray level values

			float fAccum = 0.0f;
			float[] gLutf = new float[256];

			for( int i = 0; i < 256; i++ )
			{
				fAccum += proportions[i];
				// The +0.5 rounds because the cast truncates; if half of all bytes are 0, level 0
				// maps to 0.5 × 255 + 0.5 = 128.
				gLutf[i] = fAccum * 255.0f + 0.5f;
			}


			// Map old gray levels to new gray levels

			scan0 = (byte*)bitmapData.Scan0;

			for( int y = 0; y < bitmapData.Height; y++ )
			{
				for( int x = 0; x < bitmapData.Stride; x++ )
				{
					scan0[x] = (byte)gLutf[(int)scan0[x]];
				}

				scan0 += bitmapData.Stride;
			}

			bitmap.UnlockBits( bitmapData );
		}
	}
}
