namespace Rallato.Common.Progress
{
	/// <summary>
	/// Flags for ProcedureCodes that add additional codes
	/// </summary>
	public enum EAdditionalCodesFlag : short
	{
		/// <summary>
		/// No additional info
		/// </summary>
		NoAdditionInfo,
		/// <summary>
		/// Use first additional item for number of surfaces
		/// </summary>
		MapForNumberSurfaces,
		/// <summary>
		/// Each item is a separate map
		/// </summary>
		EachAdditionalMap,
		/// <summary>
		/// Mouth where items are teeth numbers
		/// </summary>
		MouthRangeTeeth,
		/// <summary>
		/// Mouth where each item defines selected teeth
		/// </summary>
		MouthRangeSelected,
		/// <summary>
		/// Open ended
		/// </summary>
		OpenEnded,
		/// <summary>
		/// List of teeth in the mouth
		/// </summary>
		ListMouthTeeth,
		/// <summary>
		/// Medical code (the Daily Huddle, 058, leaves it out of the mouth procedures)
		/// </summary>
		Medical,
		/// <summary>
		/// Medical and diagnostic code
		/// </summary>
		MedicalAndDiagnostic
	}
}
