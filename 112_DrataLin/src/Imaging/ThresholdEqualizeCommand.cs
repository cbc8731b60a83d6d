using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace DrataLin.Imaging
{
	internal static class ThresholdEqualizeCommand
	{
		private const double MinThreshold = 0;
		private const double MaxThreshold = 100;
		
		public static unsafe void Apply( Bitmap bitmap, double blackThreshold, double whiteThreshold )
		{
			if( blackThreshold < 0 || blackThreshold > MaxThreshold ||
				whiteThreshold < 0 || whiteThreshold > MaxThreshold )
			{
				throw new ArgumentException();
			}

			// Both thresholds are percentages of pixels cut from each end, so together they may
			// not go over 100.
			if( blackThreshold + whiteThreshold > MaxThreshold )
			{
				throw new ArgumentException();
			}

			BitmapData bitmapData = bitmap.LockBits( new Rectangle( Point.Empty, bitmap.Size ), ImageLockMode.ReadWrite, bitmap.PixelFormat );

			byte* scan0 = (byte*)bitmapData.Scan0;
			int[] histogram = new int[256];

			// Classify images into histogram array
			{
				for( int y = 0; y < bitmapData.Height; y++ )
				{
					// The histogram counts stride bytes, but totalPixels uses the width, so
					// padding bytes also count.
					for( int x = 0; x < bitmapData.Stride; x++ )
					{
						histogram[scan0[x]]++;
					}

					scan0 += bitmapData.Stride;
				}
			}

			int totalPixels = bitmap.Width * bitmap.Height;
			int piecewiseTotal = 0;
			int minimumGrayLevel = 0;
			int maximumGrayLevel = 255;

			// Calculate the gray level that represents the minimum gray level, based on the low threshold proportion of the latter
			for( int i = 0; i < histogram.Length; i++ )
			{
				piecewiseTotal += histogram[i];

				// Example: 10000 pixels and blackThreshold 2 give the first grey level where at
				// least 200 pixels have been counted.
				if( piecewiseTotal >= totalPixels * blackThreshold / MaxThreshold )
				{
					minimumGrayLevel = i;
					break;
				}
			}

			piecewiseTotal = 0;

			// Calculate the gray level that represents the maximum gray level, based on the hih threshold proportion of the latter
			for( int i = histogram.Length - 1; i >= 0; i-- )
			{
				piecewiseTotal += histogram[i];

				if( piecewiseTotal >= totalPixels * whiteThreshold / MaxThreshold )
				{
					maximumGrayLevel = i;
					break;
				}
			}

			// Build threshold equalization lookup table, interpolating unknown values from the formula:
			// DELTAo/DELTAo = DELTAn/DELTAn' = m, where m is the slope of the line, DELTAo is the delta of n values, DELTAn is the delta of the lut value at position n,
			// and DELTAn' is the original value of n.

			// Calculate lookup table values for unknown values using the formula above.
			int[] threshLUT = new int[256];

			for( int i = 0; i < minimumGrayLevel; i++ )
			{
				threshLUT[i] = 0;
			}

			for( int i = minimumGrayLevel; i <= maximumGrayLevel; i++ )
			{
				// Linear stretch from min to max onto 0..255; if min equals max the division by
				// zero gives NaN or infinity, and the cast of those is undefined.
				threshLUT[i] = (int)( 255.0 / ( maximumGrayLevel - minimumGrayLevel ) * ( i - minimumGrayLevel ) );
			}

			for( int i = 255; i > maximumGrayLevel; i-- )
			{
				threshLUT[i] = 255;
			}


			// Translate gray scale data through threshold LUT
			scan0 = (byte*)bitmapData.Scan0;

			for( int y = 0; y < bitmapData.Height; y++ )
			{
				for( int x = 0; x < bitmapData.Stride; x++ )
				{
					scan0[x] = (byte)threshLUT[scan0[x]];
				}

				scan0 += bitmapData.Stride;
			}

			bitmap.UnlockBits( bitmapData );
		}
	}
}
