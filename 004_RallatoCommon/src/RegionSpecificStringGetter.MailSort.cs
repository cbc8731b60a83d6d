namespace Rallato.Common
{
	public static partial class RegionSpecificStringGetter
	{
		/// <summary>
		/// The postal code's field name, as the List Manager's (041) export names the column: Zip in the
		/// USA, PostalCode in Canada, Ireland and the United Kingdom, Postcode in Australia.
		/// </summary>
		public static string GetMailSortString()
		{
			switch (BussinessRegionGetter.BusinessRuleRegion)
			{
				case EBusinessRuleRegion.Australia: return "Postcode";
				case EBusinessRuleRegion.Canada:
				case EBusinessRuleRegion.Ireland:
				case EBusinessRuleRegion.UnitedKingdom: return "PostalCode";
				default: return "Zip";
			}
		}

		/// <summary>
		/// The postal code's field name with the region's abbreviation in front (STZip: the export's
		/// City-ST-Zip columns); without it, the postal code's name alone.
		/// </summary>
		public static string GetShortMailSortString(bool withRegion)
		{
			if (!withRegion)
				return GetMailSortString();
			switch (BussinessRegionGetter.BusinessRuleRegion)
			{
				case EBusinessRuleRegion.Canada: return "Prov" + GetMailSortString();
				case EBusinessRuleRegion.Ireland:
				case EBusinessRuleRegion.UnitedKingdom: return "Co" + GetMailSortString();
				default: return "ST" + GetMailSortString();
			}
		}

		/// <summary>The patient's other id: as a field name (OtherID), or as a title (Other ID).</summary>
		public static string GetOtherId(bool asFieldName)
		{
			return asFieldName ? "OtherID" : "Other ID";
		}

		/// <summary>The tax identification number's name on reports (see GetTINString).</summary>
		public static string GetTINStringForReports(bool withNumberSign)
		{
			return GetTINString(withNumberSign);
		}
	}
}
