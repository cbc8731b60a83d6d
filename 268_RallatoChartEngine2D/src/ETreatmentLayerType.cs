namespace Rallato.Chart.Engine2D
{
	/// <summary>
	/// The treatment layers that have their own drawing tools (colour); in the order of
	/// ToothTreatmentType, which indexes the same tools.
	/// </summary>
	internal enum ETreatmentLayerType
	{
		TreatmentPlan,
		Completed,
		Existing,
		ExisitingOther,
		Condition,
		NumTreatmentTypes
	}

	/// <summary>The commands of a 2D paint record's data (PaintX.PaintXData), one byte each.</summary>
	internal enum EPaintCommandType : byte
	{
		Polygon = 1,
		Polyline = 2,
		Circle = 3,
		Color = 4
	}
}
