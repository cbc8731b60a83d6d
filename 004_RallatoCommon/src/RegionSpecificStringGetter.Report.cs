namespace Rallato.Common
{
	public static partial class RegionSpecificStringGetter
	{
		/// <summary>
		/// The culture that the Report Manager's reports are formatted in: English of the region.
		/// </summary>
		public static string GetCultureName()
		{
			switch (BussinessRegionGetter.BusinessRuleRegion)
			{
				case EBusinessRuleRegion.Canada: return "en-CA";
				case EBusinessRuleRegion.Australia: return "en-AU";
				case EBusinessRuleRegion.Ireland: return "en-IE";
				case EBusinessRuleRegion.UnitedKingdom: return "en-GB";
				default: return "en-US";
			}
		}

		/// <summary>
		/// Hours and minutes: 12-hour clock with AM/PM in the USA and Canada, 24-hour elsewhere.
		/// </summary>
		public static string GetShortTimeFormat()
		{
			var region = BussinessRegionGetter.BusinessRuleRegion;
			return region == EBusinessRuleRegion.Australia || region == EBusinessRuleRegion.Ireland || region == EBusinessRuleRegion.UnitedKingdom ? "HH:mm" : "h:mm tt";
		}

		/// <summary>
		/// The name of the postal code: Zip in the USA, Postal Code elsewhere, Postcode in Australia.
		/// </summary>
		public static string GetMailString()
		{
			switch (BussinessRegionGetter.BusinessRuleRegion)
			{
				case EBusinessRuleRegion.Australia: return "Postcode";
				case EBusinessRuleRegion.Canada:
				case EBusinessRuleRegion.Ireland:
				case EBusinessRuleRegion.UnitedKingdom: return "Postal Code";
				default: return "Zip";
			}
		}

		/// <summary>
		/// The length of the postal code's first part, by which the reports group areas: the five-digit
		/// Zip, Canada's forward sortation area (3), Australia's postcode (4).
		/// </summary>
		public static int GetFirstZipLength()
		{
			switch (BussinessRegionGetter.BusinessRuleRegion)
			{
				case EBusinessRuleRegion.Canada: return 3;
				case EBusinessRuleRegion.Australia: return 4;
				case EBusinessRuleRegion.Ireland:
				case EBusinessRuleRegion.UnitedKingdom: return 3;
				default: return 5;
			}
		}
	}
}
