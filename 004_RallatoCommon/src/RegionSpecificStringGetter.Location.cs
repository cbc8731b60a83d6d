namespace Rallato.Common
{
	public static partial class RegionSpecificStringGetter
	{
		/// <summary>
		/// The name of an address's region: Province in Canada, County in Ireland and the United Kingdom,
		/// State elsewhere.
		/// </summary>
		public static string GetLocationString()
		{
			switch (BussinessRegionGetter.BusinessRuleRegion)
			{
				case EBusinessRuleRegion.Canada: return "Province";
				case EBusinessRuleRegion.Ireland:
				case EBusinessRuleRegion.UnitedKingdom: return "County";
				default: return "State";
			}
		}
	}
}
