namespace Rallato.Common
{
	public static partial class RegionSpecificStringGetter
	{
		/// <summary>The dental association that names the procedure codes: CDA in Canada, ADA elsewhere.</summary>
		public static string GetADALabel()
		{
			return BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada ? "CDA" : "ADA";
		}

		/// <summary>The procedure code set: USC&amp;LS in Canada, CDT elsewhere.</summary>
		public static string GetCDTLabel()
		{
			return BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada ? "USC&LS" : "CDT";
		}

		/// <summary>Both, as the CDT update's titles show them ("ADA CDT").</summary>
		public static string GetADACDTLabel()
		{
			return GetADALabel() + " " + GetCDTLabel();
		}
	}
}
