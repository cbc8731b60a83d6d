using DrataLin.WindowsInterop;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.IO;
using System.Drawing.Imaging;

namespace DrataLin.Imaging
{
	/// <summary>
	/// Encapsulates low-level imaging routines and image filters.
	/// </summary>
	internal static class BitmapUtility
	{
		/// <summary>
		/// Modifies a Bitmap so that pixels in a defined area matching a given color are completely transparent (alpha = #00)
		/// </summary>
		/// <param name="bitmap">Bitmap to modify</param>
		/// <param name="color">Color to search for</param>
		/// <param name="bounds">Rectangle that defines the area in which to search</param>
		public static void MakeTransparent( Bitmap bitmap, Color color, Rectangle bounds )
		{
			// Only 32bpp ARGB is accepted because the loop reads and writes each pixel as one int.
			if( bitmap.PixelFormat != PixelFormat.Format32bppArgb )
			{
				throw new ArgumentException();
			}

			BitmapData bitmapData = bitmap.LockBits( new Rectangle( Point.Empty, bitmap.Size ), ImageLockMode.ReadWrite, bitmap.PixelFormat );

			unsafe
			{
				int searchArgb = color.ToArgb();
				// Stride is in bytes; dividing by 4 gives the row length in whole pixels, padding
				// included.
				int stride = bitmapData.Stride / 4;
				int* scan0 = (int*)( (byte*)bitmapData.Scan0 );

				// Rows above the rectangle are skipped once here, so row y is always reached by
				// adding one stride per pass.
				scan0 += stride * bounds.Top; // advance scan0 to top of rectangle

				for( int y = bounds.Top; y < bounds.Bottom; y++ )
				{
					for( int x = bounds.Left; x < bounds.Right; x++ )
					{
						// The comparison covers alpha as well, so only pixels with the same alpha
						// as the search colour match.
						if( scan0[x] == searchArgb )
						{
							// All-zero means fully transparent black, whatever the colour was
							// before.
							scan0[x] = 0x00000000;
						}
					}

					scan0 += stride; // advance scan0 to next row
				}
			}

			// Unlock is not in a finally, so an exception inside the loop leaves the bitmap
			// locked.
			bitmap.UnlockBits( bitmapData );
		}


		/// <summary>
		/// Extracts a rectangle from a Bitmap
		/// </summary>
		/// <param name="bitmap">32bpp ARGB Bitmap from which to extract the rectangle</param>
		/// <param name="bounds">Rectangle to extract</param>
		/// <returns>New 32bpp ARGB Bitmap containing the region defined by rectangle</returns>
		public static Bitmap ExtractRectangle( Bitmap bitmap, Rectangle bounds )
		{
			if( bitmap.PixelFormat != PixelFormat.Format32bppArgb )
			{
				throw new ArgumentException();
			}

			// The result has exactly the rectangle's size; the copy loop assumes the bounds lie
			// inside the source.
			Bitmap result = new Bitmap(
				width: bounds.Width,
				height: bounds.Height,
				format: PixelFormat.Format32bppArgb );

			// The whole source is locked, not just the rectangle, so x and y stay in source
			// coordinates.
			BitmapData sourceData = bitmap.LockBits( new Rectangle( Point.Empty, bitmap.Size ), ImageLockMode.ReadWrite, bitmap.PixelFormat );
			BitmapData resultData = result.LockBits( new Rectangle( Point.Empty, result.Size ), ImageLockMode.ReadWrite, result.PixelFormat );

			unsafe
			{
				int sourceStride = sourceData.Stride / 4;
				int resultStride = resultData.Stride / 4;
				int* sourceScan0 = (int*)( (byte*)sourceData.Scan0 );
				int* resultScan0 = (int*)( (byte*)resultData.Scan0 );

				// Only the source pointer is offset; the result always starts at its own row 0.
				sourceScan0 += sourceStride * bounds.Top; // advance sourceScan0 to top of rectangle

				for( int y = 0; y < bounds.Height; y++ )
				{
					for( int source_x = bounds.Left, result_x = 0; source_x < bounds.Right; source_x++, result_x++ )
					{
						resultScan0[result_x] = sourceScan0[source_x];
					}

					sourceScan0 += sourceStride; // advance sourceScan0 to next row
					resultScan0 += resultStride; // advance resultScan0 to next row
				}
			}

			result.UnlockBits( resultData );
			bitmap.UnlockBits( sourceData );

			return result;
		}


		/// <summary>
		/// Inserts a Bitmap into another Bitmap at the specified position
		/// </summary>
		/// <param name="source">Bitmap to insert (must be same size as the Rectangle argument)</param>
		/// <param name="bitmap">Bitmap to insert into</param>
		/// <param name="bounds">Rectangle defining where to position the source Bitmap</param>
		public static void InsertRectangle( Bitmap source, Bitmap bitmap, Rectangle bounds )
		{
			if( source.PixelFormat != PixelFormat.Format32bppArgb || bitmap.PixelFormat != PixelFormat.Format32bppArgb )
			{
				throw new ArgumentException();
			}

			// Sizes must match exactly, because each source row is copied whole into one row of
			// the destination.
			if( source.Size != bounds.Size )
			{
				throw new ArgumentException();
			}

			BitmapData sourceData = source.LockBits( new Rectangle( Point.Empty, source.Size ), ImageLockMode.ReadWrite, source.PixelFormat );
			BitmapData bitmapData = bitmap.LockBits( new Rectangle( Point.Empty, bitmap.Size ), ImageLockMode.ReadWrite, bitmap.PixelFormat );

			unsafe
			{
				int sourceStride = sourceData.Stride / 4;
				int bitmapStride = bitmapData.Stride / 4;
				int* sourceScan0 = (int*)( (byte*)sourceData.Scan0 );
				int* bitmapScan0 = (int*)( (byte*)bitmapData.Scan0 );

				// The destination starts at bounds.Top, and columns are offset by bounds.Left
				// inside the loop.
				bitmapScan0 += bitmapStride * bounds.Top; // advance bitmapScan0 to top of destination rectangle

				for( int y = 0; y < bounds.Height; y++ )
				{
					for( int source_x = 0, bitmap_x = bounds.Left; source_x < bounds.Width; source_x++, bitmap_x++ )
					{
						bitmapScan0[bitmap_x] = sourceScan0[source_x];
					}

					sourceScan0 += sourceStride; // advance sourceScan0 to next row
					bitmapScan0 += bitmapStride; // advance bitmapScan0 to next row

				}
			}

			bitmap.UnlockBits( bitmapData );
			source.UnlockBits( sourceData );
		}


		/// <summary>
		/// Loads a Bitmap from a file by copying its pixel data into a new Bitmap, so the file is not kept locked.
		/// </summary>
		public static Bitmap LoadBitmapFromFile( string filename )
		{
			Bitmap result = null;

			using( Bitmap source = new Bitmap( filename ) )
			{
				// Copying the pixels into a new bitmap lets the source be disposed, which releases
				// the file handle GDI+ holds on it.
				result = new Bitmap( source.Width, source.Height, source.PixelFormat );

				// Indexed formats need the palette copied over, or the index values would show the
				// wrong colours.
				if( source.Palette.Entries.Length != 0 ) // source is indexed
				{
					result.Palette = source.Palette;
				}

				BitmapData sourceData = source.LockBits( new Rectangle( Point.Empty, source.Size ), ImageLockMode.ReadWrite, source.PixelFormat );
				BitmapData resultData = result.LockBits( new Rectangle( Point.Empty, result.Size ), ImageLockMode.ReadWrite, result.PixelFormat );

				unsafe
				{
					byte* sourceScan0 = (byte*)sourceData.Scan0;
					byte* resultScan0 = (byte*)resultData.Scan0;

					for( int y = 0; y < sourceData.Height; y++ )
					{
						// Whole rows, padding included, are copied; this works because both
						// bitmaps have the same width and format, so their strides match.
						Kernel32.MoveMemory(
							destination: new IntPtr( resultScan0 ),
							source: new IntPtr( sourceScan0 ),
							length: sourceData.Stride );

						sourceScan0 += sourceData.Stride;
						resultScan0 += resultData.Stride;
					}
				}

				source.UnlockBits( sourceData );
				result.UnlockBits( resultData );
			}

			return result;
		}


		/// <summary>
		/// Converts a Bitmap to 24bpp RGB format
		/// </summary>
		public static Bitmap Create24BppRgbBitmap( Bitmap source )
		{
			if( source.PixelFormat == PixelFormat.Format24bppRgb )
			{
				// A clone is returned so the caller can always dispose the result without touching
				// the source.
				return (Bitmap)source.Clone();
			}

			Bitmap result = new Bitmap( source.Width, source.Height, PixelFormat.Format24bppRgb );

			using( Graphics g = Graphics.FromImage( result ) )
			{
				// Drawing through Graphics lets GDI+ convert any pixel format, indexed ones
				// included, to 24bpp.
				g.DrawImage(
				image: source,
				x: 0, y: 0, width: result.Width, height: result.Height );
			}

			return result;
		}


		/// <summary>
		/// Converts a Bitmap to an 8bpp indexed grey-scale Bitmap
		/// </summary>
		public static Bitmap Create8BppIndexedGrayBitmap( Bitmap source )
		{
			if( IsImage8BppIndexedGray( source ) )
			{
				return (Bitmap)source.Clone();
			}

			Bitmap result = new Bitmap( source.Width, source.Height, PixelFormat.Format8bppIndexed );

			ColorPalette palette = result.Palette;

			// Palette entry i is grey level i, so each pixel byte is its own brightness.
			for( int i = 0; i < 256; i++ )
			{
				palette.Entries[i] = Color.FromArgb( i, i, i );
			}

			result.Palette = palette;

			// Going through 24bpp first gives one known layout of three bytes per pixel, whatever
			// the input format.
			using( Bitmap sourceGrayscale = Create24BppRgbBitmap( source ) )
			{
				BitmapData sourceData = sourceGrayscale.LockBits( new Rectangle( Point.Empty, sourceGrayscale.Size ), ImageLockMode.ReadWrite, sourceGrayscale.PixelFormat );
				BitmapData resultData = result.LockBits( new Rectangle( Point.Empty, result.Size ), ImageLockMode.ReadWrite, result.PixelFormat );

				unsafe
				{
					byte* sourceScan0 = (byte*)sourceData.Scan0;
					byte* resultScan0 = (byte*)resultData.Scan0;

					for( int y = 0; y < sourceData.Height; y++ )
					{
						// source_x steps 3 bytes per pixel; GDI+ stores 24bpp pixels as blue,
						// green, red.
						for( int source_x = 0, result_x = 0; result_x < sourceData.Width; result_x++, source_x += 3 )
						{
							// Luma weights: for example, pure red 255 gives 0.299 × 255 = 76.
							resultScan0[result_x] = (byte)( 0.299 * sourceScan0[source_x + 2] + 0.587 * sourceScan0[source_x + 1] + 0.114 * sourceScan0[source_x + 0] );
						}

						sourceScan0 += sourceData.Stride;
						resultScan0 += resultData.Stride;
					}
				}

				sourceGrayscale.UnlockBits( sourceData );
				result.UnlockBits( resultData );
			}

			return result;
		}


		/// <summary>
		/// Creates a transparent 32bpp ARGB Bitmap of the specified size
		/// </summary>
		/// <param name="size">Size to use for the returned Bitmap</param>
		/// <returns>Transparent 32bpp ARGB Bitmap of the specified size</returns>
		public static Bitmap Create32BppTransparentBitmap( Size size )
		{
			Bitmap result = new Bitmap( size.Width, size.Height, PixelFormat.Format32bppArgb );

			using( Graphics g = Graphics.FromImage( result ) )
			{
				// Bitmap is transparent if it's all zero; we can clear quickly with a background color of alpha zero
				g.Clear( Color.Transparent );
			}

			return result;
		}


		/// <summary>
		/// Create thumbnail of a Bitmap at the specified size
		/// </summary>
		/// <param name="bitmap">Full form Bitmap from which to generate thumbnail</param>
		/// <param name="size">Desired size of tumbnail</param>
		/// <param name="grayscale">Make thumbnail grayscale</param>
		/// <returns>Thumbnail Bitmap</returns>
		public static Bitmap CreateThumbnail( Bitmap bitmap, Size size, bool grayscale )
		{


			int width = size.Width;
			int height = size.Height;

			// Both scale factors are compared and the larger is used, so the thumbnail fits inside
			// the size while keeping its aspect ratio.
			float widthScale = (float)bitmap.Width / (float)size.Width;
			float heightScale = (float)bitmap.Height / (float)size.Height;

			// Example: 1000×500 into 200×200 gives scales 5 and 2.5, so height becomes 500 / 5 =
			// 100 and the result is 200×100.
			if( widthScale > heightScale )
			{
				// The cast truncates, so a very thin image can give 0 here and make the Bitmap
				// constructor throw.
				height = (int)( bitmap.Height / widthScale );
			}
			else
			{
				width = (int)( bitmap.Width / heightScale );
			}

			Bitmap result = new Bitmap(
				width: width,
				height: height,
				format: PixelFormat.Format24bppRgb );

			using( Graphics g = Graphics.FromImage( result ) )
			{
				g.DrawImage( image: bitmap, x: 0, y: 0, width: width, height: height );
			}

			if( grayscale )
			{
				// The colour thumbnail is converted and then disposed, so only the grey copy is
				// returned.
				Bitmap thumbnail = Create8BppIndexedGrayBitmap( result );
				result.Dispose();
				return thumbnail;
			}

			return result;
		}


		/// <summary>
		/// Create 32bpp ARGB thumbnail of a Bitmap at the specified size
		/// </summary>
		/// <param name="bitmap">Full form Bitmap from which to generate thumbnail</param>
		/// <param name="size">Desired size of tumbnail</param>
		/// <returns>Thumbnail Bitmap</returns>
		public static Bitmap CreateAnnotationThumbnail( Bitmap bitmap, Size size )
		{
			int width = size.Width;
			int height = size.Height;

			float widthScale = (float)bitmap.Width / (float)size.Width;
			float heightScale = (float)bitmap.Height / (float)size.Height;

			if( widthScale > heightScale )
			{
				height = (int)( bitmap.Height / widthScale );
			}
			else
			{
				width = (int)( bitmap.Width / heightScale );
			}

			// The result starts transparent, so transparent parts of the source stay transparent
			// in the thumbnail.
			Bitmap result = Create32BppTransparentBitmap( new Size( width, height ) );

			using( Graphics g = Graphics.FromImage( result ) )
			{
				g.DrawImage( image: bitmap, x: 0, y: 0, width: width, height: height );
			}

			return result;
		}


		/// <summary>
		/// Creates a Bitmap from the combination of an 8bpp indexed Bitmap and a 32bpp ARGB transparent overlay Bitmap
		/// </summary>
		/// <param name="bitmap">Non-transparent Bitmap</param>
		/// <param name="overlay">Overlay Bitmap</param>
		/// <returns>24bpp RGB Bitmap with overlay rendered in</returns>
		public static Bitmap CreateOverlayedBitmap( Bitmap bitmap, Bitmap overlay )
		{
			Bitmap result = Create24BppRgbBitmap( bitmap );

			using( Graphics g = Graphics.FromImage( result ) )
			{
				// The overlay is stretched to the full result size, so it should have the same
				// aspect ratio as the bitmap.
				g.DrawImage( image: overlay, rect: new Rectangle( Point.Empty, result.Size ) );
			}

			return result;
		}


		/// <summary>
		/// Queries whether a Bitmap is 8bpp and has a Format8bppIndexed palette
		/// </summary>
		/// <param name="bitmap">Bitmap to test</param>
		/// <returns>True if argument matches test criteria, false if not</returns>
		public static bool IsImage8BppIndexedGray( Bitmap bitmap )
		{
			// Passes only when the palette is exactly the identity grey ramp, entry i equal to (i,
			// i, i) with full alpha.
			if( bitmap.PixelFormat != PixelFormat.Format8bppIndexed )
			{
				return false;
			}

			ColorPalette palette = bitmap.Palette;

			for( int i = 0; i < 256; i++ )
			{
				if( palette.Entries[i] != Color.FromArgb( i, i, i ) )
				{
					return false;
				}
			}

			return true;
		}


		/// <summary>
		/// Generates a placeholder Bitmap from another Bitmap by rendering the text "BRATAVEX Image Trial" in the middle.
		/// </summary>
		/// <param name="source">Source Bitmap</param>
		/// <returns>Placeholder Bitmap</returns>
		public static Bitmap CreateWatermarkedBitmap( Bitmap source )
		{
			Bitmap result = Create24BppRgbBitmap( source );

			using( Graphics g = Graphics.FromImage( result ) )
			{
				int fontSize;
				SizeF stringSize = SizeF.Empty;

				// increase font size until the text spans the width of the Bitmap

				for( fontSize = 4; stringSize.Width < result.Width || stringSize.Height > result.Height; fontSize += 2 )
				{
					using( Font font = new Font( "Calibri", fontSize ) )
					{
						stringSize = g.MeasureString( "BRATAVEX Image Trial", font );
					}
				}


				// Draw text

				using( Font font = new Font( "Calibri", fontSize - 2 ) )
				{
					stringSize = g.MeasureString( "BRATAVEX Image Trial", font );

					g.DrawString(
						s: "BRATAVEX Image Trial",
						font: font,
						brush: Brushes.White,
						point: new PointF(
							x: ( result.Width - stringSize.Width ) / 2,
							y: ( result.Height - stringSize.Height ) / 2 ) );
				}
			}

			return result;
		}


		/// <summary>
		/// Saves a Bitmap to a file as a binary stream of its scan0 data
		/// </summary>
		/// <param name="bitmap">Bitmap to save</param>
		/// <param name="path">Path to save Bitmap to</param>
		public static void SaveRaw( Bitmap bitmap, string path )
		{
			BitmapData bitmapData = bitmap.LockBits( new Rectangle( Point.Empty, bitmap.Size ), ImageLockMode.ReadWrite, bitmap.PixelFormat );

			// The buffer holds stride × height bytes, row padding included, and no header, so the
			// size and format must be known to read the file back.
			byte[] buffer = new byte[bitmapData.Stride * bitmapData.Height];
			Marshal.Copy( bitmapData.Scan0, buffer, 0, buffer.Length );

			bitmap.UnlockBits( bitmapData );

			using( FileStream fileStream = File.Create( path ) )
			{
				fileStream.Write( buffer, 0, buffer.Length );
			}
		}
	}
}
