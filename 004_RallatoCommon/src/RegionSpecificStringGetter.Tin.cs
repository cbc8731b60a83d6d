namespace Rallato.Common
{
	public static partial class RegionSpecificStringGetter
	{
		/// <summary>
		/// The name of the tax identification number: SIN in Canada, TFN in Australia, SSN elsewhere;
		/// withNumberSign adds " #".
		/// </summary>
		public static string GetTINString(bool withNumberSign)
		{
			string tin;
			switch (BussinessRegionGetter.BusinessRuleRegion)
			{
				case EBusinessRuleRegion.Canada: tin = "SIN"; break;
				case EBusinessRuleRegion.Australia: tin = "TFN"; break;
				default: tin = "SSN"; break;
			}
			return withNumberSign ? tin + " #" : tin;
		}

		/// <summary>
		/// Check in the USA, cheque elsewhere.
		/// </summary>
		public static string GetCheckString()
		{
			return BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.USA ? "Check" : "Cheque";
		}
	}
}
