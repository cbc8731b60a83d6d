namespace Rallato.Common.Mouth
{
	/// <summary>
	/// How the chart paints a procedure on a tooth (PaintId of the procedure code).
	/// </summary>
	public enum EPaintType : short
	{
		// The paint types that the 2D chart engine (268) tells apart.
		PaintArtificialCrown = 1,
		PaintBarreScreen = 2,
		PaintBox = 3,
		PaintBridgePontic = 4,
		PaintBridgeRetainerBox = 5,
		PaintBridgeSplint = 6,
		PaintClassFive = 7,
		PaintCore = 8,
		PaintMetalCrown = 9,
		PaintPreClinicalBridge = 10,
		PaintPreClinicalCrown = 11,
		PaintRetainerCrown = 12,
		PaintSeal = 13,
		PaintSealant = 14,
		PaintSplintWideRounded = 15,
		PaintStainCold = 16,
		PaintStainHot = 17,
		PaintStainSensitive = 18,
		PaintUnErupted = 19,
		PaintVeneer = 20,
		PaintWatch = 21,
		PaintX = 22,
	}
}
