namespace Rallato.Common
{
	public static partial class RegionSpecificStringGetter
	{
		/// <summary>
		/// The short form of GetDateFormat: the same order with a two-digit year.
		/// </summary>
		public static string GetSmallDateFormat()
		{
			return BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Australia ? "dd/MM/yy" : "MM/dd/yy";
		}
	}
}
