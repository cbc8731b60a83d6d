namespace Rallato.Common.Progress
{
	/// <summary>
	/// Treatment Area of the procedure code or procedure
	/// </summary>
	public enum EProcedureTreatmentArea : short
	{
		/// <summary>
		/// Implicit values starting at Surface = 0; append new areas at the end.
		/// </summary>
		Surface,
		Tooth,
		Mouth,
		RootFlag,
		Quadrant,
		Sextant,
		Other,
		Arch
	}
}
