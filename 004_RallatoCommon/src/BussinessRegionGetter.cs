using System.Globalization;

namespace Rallato.Common
{
	/// <summary>
	/// The business rule region of this machine, from the current region setting.
	/// </summary>
	public static class BussinessRegionGetter
	{
		public static EBusinessRuleRegion BusinessRuleRegion
		{
			get
			{
				switch (RegionInfo.CurrentRegion.ThreeLetterISORegionName)
				{
					case "CAN":
						return EBusinessRuleRegion.Canada;
					case "AUS":
						return EBusinessRuleRegion.Australia;
					case "IRL":
						return EBusinessRuleRegion.Ireland;
					default:
						return EBusinessRuleRegion.USA;
				}
			}
		}
	}
}
