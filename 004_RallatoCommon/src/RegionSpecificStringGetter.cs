namespace Rallato.Common
{
	/// <summary>
	/// Display strings whose form depends on the business rule region of this machine.
	/// </summary>
	public static partial class RegionSpecificStringGetter
	{
		/// <summary>
		/// Day first in Australia, month first elsewhere, always with a four-digit year.
		/// </summary>
		public static string GetDateFormat()
		{
			return BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Australia ? "dd/MM/yyyy" : "MM/dd/yyyy";
		}
	}
}
