// Stand-in for Microsoft.Ink's eraser modes: whole strokes, or the points under the eraser.
namespace Microsoft.Ink
{
	public enum InkOverlayEraserMode
	{
		StrokeErase = 0,
		PointErase = 1
	}
}
