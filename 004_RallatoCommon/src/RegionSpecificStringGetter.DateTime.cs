namespace Rallato.Common
{
	public static partial class RegionSpecificStringGetter
	{
		/// <summary>The region's date format followed by its short time format (262's audit lines).</summary>
		public static string GetDateTimeFormat()
		{
			return GetDateFormat() + " " + GetShortTimeFormat();
		}
	}
}
