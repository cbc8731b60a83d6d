/*
 * Copies a 24bpp mask into the alpha channel of a same-size 32bpp ARGB bitmap, leaving the color
 * bytes as they are.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace DrataLin.Imaging
{
	internal static class SetAlphaChannelToMaskCommand
	{
		public static unsafe void Apply( Bitmap bitmap, Bitmap mask )
		{
			if( bitmap.PixelFormat != PixelFormat.Format32bppArgb || mask.PixelFormat != PixelFormat.Format24bppRgb ||
				bitmap.Size != mask.Size )
			{
				throw new ArgumentException();
			}

			BitmapData srcData = bitmap.LockBits( new Rectangle( Point.Empty, bitmap.Size ), ImageLockMode.ReadWrite, bitmap.PixelFormat );
			BitmapData maskData = mask.LockBits( new Rectangle( Point.Empty, mask.Size ), ImageLockMode.ReadOnly, mask.PixelFormat );

			byte* src = (byte*)srcData.Scan0;
			byte* maskPtr = (byte*)maskData.Scan0;

			for( int y = 0; y < srcData.Height; y++ )
			{
				for( int x = 0; x < srcData.Width; x++ )
				{
					// GDI+ stores pixels as B, G, R and then A, so byte 3 of each 4-byte pixel is
					// alpha, and the mask's first byte, its blue value, becomes that alpha.
					src[( x * 4 ) + 3] = maskPtr[x * 3];
				}

				src += srcData.Stride;
				maskPtr += maskData.Stride;
			}

			mask.UnlockBits( maskData );
			bitmap.UnlockBits( srcData );
		}
	}
}
