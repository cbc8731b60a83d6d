/*
 * Rotates a bitmap in place by a number of quarter turns, 0 to 3 for 0 to 270 degrees, optionally
 * flipping it horizontally.
 */
using System;
using System.Drawing;

namespace DrataLin.Imaging
{
	internal static class RotateMirrorCommand
	{
		public static void Apply( Bitmap bitmap, int rotation, bool mirror )
		{
			RotateFlipType rotateFlip;

			switch( rotation )
			{
				case 0: // 0 degrees
					rotateFlip = mirror ? RotateFlipType.RotateNoneFlipX : RotateFlipType.RotateNoneFlipNone;
					break;

				case 1: // 90 degrees
					rotateFlip = mirror ? RotateFlipType.Rotate90FlipX : RotateFlipType.Rotate90FlipNone;
					break;

				case 2: // 180 degrees
					rotateFlip = mirror ? RotateFlipType.Rotate180FlipX : RotateFlipType.Rotate180FlipNone;
					break;

				case 3: // 270 degrees
					rotateFlip = mirror ? RotateFlipType.Rotate270FlipX : RotateFlipType.Rotate270FlipNone;
					break;

				// Any other rotation throws before the bitmap is touched, so 4 or -1 leaves it
				// unchanged.
				default:
					throw new ArgumentOutOfRangeException();
			}

			bitmap.RotateFlip( rotateFlip );
		}
	}
}
