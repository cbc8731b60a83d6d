/*
 * Recolors an indexed bitmap by swapping in a 256-entry palette. The palette is built once from
 * eight anchor colors, from black through blue, magenta, red, yellow, green and cyan to white,
 * with linear blends between them. Only the palette changes; pixel indices stay as they are.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace DrataLin.Imaging
{
	internal static class ColorizeCommand
	{
		private static readonly Color[] ColorizeLUT = CreateColorizeLUT();


		public static void Apply( Bitmap bitmap )
		{
			ColorPalette palette = bitmap.Palette;

			for( int i = 0; i < 256; i++ )
			{
				palette.Entries[i] = ColorizeLUT[i];
			}

			bitmap.Palette = palette;
		}


		private static Color[] CreateColorizeLUT()
		{
			Color[] lutOriginal = new Color[] {
				Color.FromArgb( 0, 0, 0 ),
				Color.FromArgb( 0, 0, 255 ),
				Color.FromArgb( 255, 0, 255 ),
				Color.FromArgb( 255, 0, 0 ),
				Color.FromArgb( 255, 255, 0 ),
				Color.FromArgb( 0, 255, 0 ),
				Color.FromArgb( 0, 255, 255 ),
				Color.FromArgb( 255, 255, 255 ) };

			Color[] lut = new Color[256];

			// 256 / 7 is about 36.57, so the anchors land at indices 0, 36, 73, 109, 146, 182, 219
			// and 255, the last clamped from 256.
			float increaseFactor = (float)lut.Length / (float)( lutOriginal.Length - 1 );

			// Populate indices for original LUT colors
			for( int i = 0; i < lutOriginal.Length; i++ )
			{
				lut[(int)Math.Min( i * increaseFactor, lut.Length - 1 )] = lutOriginal[i];
			}

			// Calculate color interpolations
			for( int i = 1; i < lutOriginal.Length; i++ )
			{
				InterpolateColors( ref lut, (int)( ( i - 1 ) * increaseFactor ), (int)Math.Min( i * increaseFactor, lut.Length - 1 ) );
			}

			return lut;
		}


		private static void InterpolateColors( ref Color[] colors, int startIndex, int endIndex )
		{
			Color startColor = colors[startIndex];
			Color endColor = colors[endIndex];
			int count = endIndex - startIndex;

			int deltaR = ( endColor.R - startColor.R ) / count;
			int deltaG = ( endColor.G - startColor.G ) / count;
			int deltaB = ( endColor.B - startColor.B ) / count;

			// endIndex is excluded, so the anchor color there is kept. The deltas use integer
			// division, so from black to blue each step adds 255 / 36 = 7 blue and index 35
			// reaches 245.
			for( int i = startIndex, factor = 0; i < endIndex; i++, factor++ )
			{
				colors[i] = Color.FromArgb(
					startColor.R + deltaR * factor,
					startColor.G + deltaG * factor,
					startColor.B + deltaB * factor );
			}
		}
	}
}
