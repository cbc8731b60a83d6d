/*
 * Passes region-specific mail text and first zip length through from static getters, and reports
 * whether the business rule region is Canada.
 */
using Rallato.Common;

namespace Report.Common.Services
{
	public class RegionalStringProviderService : IRegionalStringProviderService
	{
		public string GetMailString()
		{
			return RegionSpecificStringGetter.GetMailString();
		}

		public int GetFirstZipLength()
		{
			return RegionSpecificStringGetter.GetFirstZipLength();
		}

		public bool CheckIfBusinessRegionIsCanada()
		{
			return BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada;
		}
	}
}
