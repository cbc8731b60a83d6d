using CrystalDecisions.CrystalReports.Engine;

using System;
using System.Linq;
using System.Globalization;

namespace Rallato.RptArchitect
{
	/// <summary>
	/// Summary description for Utilities.
	/// </summary>
	public static class Utilities
	{
		/// <summary>
		/// Dates before 1800 or far in the future are not valid for reporting.
		/// Convert them all to empty strings for reporting.
		/// </summary>
		/// <param name="date">date to check</param>
		/// <returns>string date or empty string if not a valid date</returns>
		public static string GetDateString(DateTime date)
		{
			string ret = String.Empty;
			// DateTime.MaxValue.Year / 2 is 9999 / 2 = 4999 in integer division, so years 1800 to
			// 4999 print and all others give an empty string.
			if(date.Year >= 1800 && date.Year <= DateTime.MaxValue.Year / 2)
			{
				ret = date.ToShortDateString();
			}
			return ret;
		}


		/// <summary>
		/// Create a string for a Date value for reporting.
		/// </summary>
		public static string GetDateString(DateTime date, bool twoDigitYear)
		{
			string ret = string.Empty;

			if(!twoDigitYear)
			{
				ret = GetDateString(date);
			}
			else
			{
				if(date.Year >= 1800 && date.Year <= DateTime.MaxValue.Year / 2)
				{
					// England trims its short date. Other regions use the invariant "MM/dd/yy", so
					// the slashes do not depend on the current culture.
					if(Rallato.POAssist.RallatoSysCache.Practice.BusinessRegion == Rallato.Common.EBusinessRuleRegion.UnitedKingdom)
					{
						ret = date.ToShortDateString();
						// A 10-character short date with its four-digit year at index 6 loses the
						// first two year digits. Other lengths are left as they are.
						if(ret.Length == 10)
							ret = ret.Remove(6, 2);
					}
					else
					{
						ret = date.ToString("MM/dd/yy", DateTimeFormatInfo.InvariantInfo);
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Centers the chart image by moving it to the right.
		/// </summary>
		/// <param name="imageObjects">Collection of image objects in the RPT</param>
		public static void CenterChartImage(CrystalDecisions.CrystalReports.Engine.ReportObjects imageObjects)
		{
			// Only the first box and the first blob field are used. If either is missing, the
			// image is not moved.
			var chartOblong = imageObjects.OfType<ReportObject>().FirstOrDefault(o => o.Kind == CrystalDecisions.Shared.ReportObjectKind.BoxObject);
			var chartImage = imageObjects.OfType<ReportObject>().FirstOrDefault(o => o.Kind == CrystalDecisions.Shared.ReportObjectKind.BlobFieldObject);

			if(chartOblong != null && chartImage != null)
			{
				// Left is derived from the box width. For example, a width of 7870 gives 7870 /
				// 7.87 * 1.35 = 1350, with any fraction truncated.
				double canvasWidth = chartOblong.Width / 7.87 * 1.35;
				chartImage.Left = (int)(canvasWidth);
			}
		}
	}
}
