/*
 * Sharpens a bitmap with a 3×3 ConvolutionMatrix whose center weight 11 minus its four edge
 * neighbors sums to 7, the same value as its Factor.
 */
using DrataLin.InformationObjects;
using System.Drawing;

namespace DrataLin.Imaging
{
	internal static class DisplaySharpenCommand
	{
		public static void Apply( Bitmap bitmap )
		{
			ConvolutionMatrix matrix = new ConvolutionMatrix
			{
				TopLeft = 0, TopMid = -1, TopRight = 0,
				MidLeft = -1, Pixel = 11, MidRight = -1,
				BottomLeft = 0, BottomMid = -1, BottomRight = 0,
				Factor = 7,
				Offset = 0
			};

			matrix.Apply( bitmap );
		}
	}
}
