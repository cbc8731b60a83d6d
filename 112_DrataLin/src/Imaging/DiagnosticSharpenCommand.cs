/*
 * Applies an optional median filter and an unsharp mask to an 8bpp indexed bitmap through native
 * routines. Pixel rows are copied into two tightly packed width-by-height buffers without the
 * stride padding and processed there. The image buffer is then copied back row by row. Arguments
 * are checked before the bitmap is locked.
 */
using DrataLin.WindowsInterop;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DrataLin.Imaging
{
	internal static class DiagnosticSharpenCommand
	{
		public static unsafe void Apply( Bitmap bitmap, int sharpenRadius, int sharpenAmount, int medianRadius )
		{
			if( bitmap.PixelFormat != PixelFormat.Format8bppIndexed )
			{
				throw new ArgumentException();
			}

			if( sharpenRadius < 1 || sharpenAmount < 0 || sharpenAmount > 40 )
			{
				throw new ArgumentException();
			}

			// Radius 0 skips the median pass; otherwise only 3, 5, 7 and 9 are accepted.
			switch( medianRadius )
			{
				case 0:
				case 3:
				case 5:
				case 7:
				case 9:
					break;
				default:
					throw new ArgumentException();
			}

			Rectangle bounds = new Rectangle( Point.Empty, bitmap.Size );

			BitmapData bitmapData = bitmap.LockBits( bounds, ImageLockMode.ReadWrite, bitmap.PixelFormat );

			byte* source = (byte*)Marshal.AllocHGlobal( bounds.Width * bounds.Height );
			byte* image = (byte*)Marshal.AllocHGlobal( bounds.Width * bounds.Height );

			try
			{
				for( int y = 0; y < bounds.Height; y++ )
				{
					Kernel32.MoveMemory(
						destination: new IntPtr( source + y * bounds.Width ),
						source: new IntPtr( bitmapData.Scan0.ToInt64() + y * bitmapData.Stride ),
						length: bounds.Width );

					Kernel32.MoveMemory(
						destination: new IntPtr( image + y * bounds.Width ),
						source: new IntPtr( bitmapData.Scan0.ToInt64() + y * bitmapData.Stride ),
						length: bounds.Width );
				}

				if( medianRadius != 0 )
				{
					// The median pass is given only the source buffer, so the steps below read its
					// result from there.
					NativeImaging.NI_Median( new IntPtr( source ), bounds.Width, bounds.Height, medianRadius );
				}

				// sharpenRadius is already at least 1, so sharpenAmount alone picks this branch.
				// With amount 0 the median result is copied across, and with neither pass the
				// image buffer keeps its original copy.
				if( sharpenRadius != 0 && sharpenAmount != 0 )
				{
					NativeImaging.NI_UnsharpMask( new IntPtr( source ), new IntPtr( image ), bounds.Width, bounds.Height, sharpenRadius, sharpenAmount );
				}
				else if( medianRadius != 0 )
				{
					Kernel32.MoveMemory( new IntPtr( image ), new IntPtr( source ), bounds.Width * bounds.Height );
				}

				for( int y = 0; y < bounds.Height; y++ )
				{
					Kernel32.MoveMemory(
						destination: new IntPtr( bitmapData.Scan0.ToInt64() + y * bitmapData.Stride ),
						source: new IntPtr( image + y * bounds.Width ),
						length: bounds.Width );
				}
			}
			finally
			{
				Marshal.FreeHGlobal( new IntPtr( source ) );
				Marshal.FreeHGlobal( new IntPtr( image ) );
			}

			bitmap.UnlockBits( bitmapData );
		}
	}
}
