namespace Rallato.Chart
{
	/// <summary>
	/// The charting state button that auto-charting checks again (kept in the chart's layout as
	/// its number, CUST_LASTAUTOSTATE_KEY).
	/// </summary>
	public enum EAutoStateButtons
	{
		TreatementPlan = 0,
		Completed = 1,
		Existing = 2,
		ExistingOther = 3,
	}
}
