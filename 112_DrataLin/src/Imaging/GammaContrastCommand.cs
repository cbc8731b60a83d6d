/*
 * Adjusts an image's tone by passing every byte of each row, up to the stride, through one
 * 256-entry table that applies the gamma table first and the contrast table second. Both tables
 * are built and range-checked before the bitmap is locked, so a bad argument throws with the
 * bitmap unchanged.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace DrataLin.Imaging
{
	internal static class GammaContrastCommand
	{
		public const double MinGamma = 0.2;
		public const double NeutralGamma = 1.0;
		public const double MaxGamma = 5.0;

		public const int MinContrast = -100;
		public const int NeutalContrast = 0;
		public const int MaxContrast = 100;


		public static unsafe void Apply( Bitmap bitmap, double gammaAmount, int contrastAmount )
		{
			byte[] gammaLut = CalculateGammaLookupTable( gammaAmount );
			byte[] contrastLut = CalculateContrastLookupTable( contrastAmount );

			byte[] newLut = new byte[256];

			// Combine gamma LUT and contrast LUT
			for( int i = 0; i < 256; i++ )
			{
				newLut[i] = contrastLut[gammaLut[i]];
			}

			BitmapData bitmapData = bitmap.LockBits( new Rectangle( Point.Empty, bitmap.Size ), ImageLockMode.ReadWrite, bitmap.PixelFormat );

			byte* scan0 = (byte*)bitmapData.Scan0;

			// Translate gray scale data through combined LUT
			for( int y = 0; y < bitmapData.Height; y++ )
			{
				for( int x = 0; x < bitmapData.Stride; x++ )
				{
					scan0[x] = newLut[scan0[x]];
				}

				scan0 += bitmapData.Stride;
			}

			bitmap.UnlockBits( bitmapData );
		}


		private static byte[] CalculateGammaLookupTable( double amount )
		{
			if( amount < MinGamma || amount > 5.0 )
			{
				throw new ArgumentException();
			}

			byte[] lut = new byte[256];

			for( int i = 0; i < 256; i++ )
			{
				// Raises the normalized level to the power 1/amount and rounds; with amount 2.0,
				// level 64 maps to 255 × √(64/255) + 0.5, which is about 128.
				lut[i] = (byte)Math.Min( 255, (int)( 255.0 * Math.Pow( i / 255.0, 1.0 / amount ) + 0.5 ) );
			}

			return lut;
		}


		private static byte[] CalculateContrastLookupTable( int amount )
		{
			if( amount < MinContrast || amount > MaxContrast )
			{
				throw new ArgumentException();
			}

			// Scales each level's distance from mid-gray by the squared factor. Amount 50 gives
			// 2.25, which pushes 192 to 273 before the clamp to 255, while -100 gives 0 and maps
			// every level to 128.
			double cFactor = ( 100.0 + amount ) / 100;
			cFactor *= cFactor;

			byte[] lut = new byte[256];

			for( int s_x = 0; s_x < 256; s_x++ )
			{
				double d_x = s_x / 255.0;
				d_x -= 0.5;
				d_x *= cFactor;
				d_x += 0.5;
				d_x = (int)Math.Round( d_x * 255 );

				lut[s_x] = (byte)( Math.Max( 0, Math.Min( 255, d_x ) ) );
			}

			return lut;
		}
	}
}
