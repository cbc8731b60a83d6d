/*
 * Inverts every byte of each row, up to the stride, through a table of 255 minus the value, so 0
 * becomes 255 and 200 becomes 55; on an indexed bitmap the palette index is what gets inverted.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace DrataLin.Imaging
{
	internal static class InvertCommand
	{
		public static unsafe void Apply( Bitmap bitmap )
		{
			byte[] lut = new byte[256];

			// Generate LUT
			for( int i = 0; i < 256; i++ )
			{
				lut[i] = (byte)( 255 - i );
			}


			BitmapData bitmapData = bitmap.LockBits( new Rectangle( Point.Empty, bitmap.Size ), ImageLockMode.ReadWrite, bitmap.PixelFormat );

			byte* scan0 = (byte*)bitmapData.Scan0;

			// Translate image through LUT
			for( int y = 0; y < bitmapData.Height; y++ )
			{
				for( int x = 0; x < bitmapData.Stride; x++ )
				{
					scan0[x] = lut[scan0[x]];
				}

				scan0 += bitmapData.Stride;
			}

			bitmap.UnlockBits( bitmapData );
		}
	}
}
