/*
 * Embosses a bitmap with a 3×3 ConvolutionMatrix that subtracts the row above from the row below,
 * with weights summing to zero and Offset 127.
 */
using DrataLin.InformationObjects;
using System.Drawing;

namespace DrataLin.Imaging
{
	internal static class ReliefCommand
	{
		public static void Apply( Bitmap bitmap )
		{
			ConvolutionMatrix matrix = new ConvolutionMatrix();
			matrix.TopLeft = -1; matrix.TopMid = -1; matrix.TopRight = -1;
			matrix.MidLeft = 0; matrix.Pixel = 0; matrix.MidRight = 0;
			matrix.BottomLeft = 1; matrix.BottomMid = 1; matrix.BottomRight = 1;
			matrix.Factor = 1;
			matrix.Offset = 127;

			matrix.Apply( bitmap );
		}
	}
}
