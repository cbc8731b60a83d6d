namespace Rallato.Common.Patient
{
	/// <summary>
	/// Values of Show SSN in Security Options
	/// </summary>
	public enum EShowSSN
	{
		/// <summary>
		/// Show Completely
		/// </summary>
		ShowCompletely,
		/// <summary>
		/// Hide Completely
		/// </summary>
		HideCompletely,
		/// <summary>
		/// Mask Completely
		/// </summary>
		MaskCompletely,
		/// <summary>
		/// Mask All but last four digits
		/// </summary>
		MaskAllButLastFour,
	}
}
