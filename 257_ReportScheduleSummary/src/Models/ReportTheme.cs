/*
 * A saved set of filter choices for this report, with defaults for a new theme. The range dates
 * are kept out of JSON and data-contract serialization, so stored themes do not keep them. On load
 * they are recomputed for the previous month when BasedOn is null. On save, either the range kind
 * is reset or the dates are, depending on UseManualRange.
 */
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Newtonsoft.Json;
using Report.Common.Helpers;
using Report.Common.Properties;
using Report.Common.Services;
using System.Runtime.Serialization;
using Report.Common.Models;

namespace Report.ScheduleSummary.Models
{
	public class ReportTheme : ReportThemeBase
	{
		/// <summary>
		/// The default theme uses the same resource text for both name and display name.
		/// </summary>
		public ReportTheme() : this(Resources.ThemeDefault, Resources.ThemeDefault, EThemeType.DefaultTheme)
		{
		}

		public ReportTheme(string name, string displayName, EThemeType type)
		{
			ThemeName = name;
			ThemeType = type;
			DisplayName = displayName;
			// New themes cover the previous month relative to today and include adjustments,
			// provider sections and help text.
			RangeStartDate = DateTimeExtensions.PrevMonthStart(System.DateTime.Today);
			RangeEndDate = DateTimeExtensions.PrevMonthEnd(System.DateTime.Today);
			DateRange = FilterDateRange.PreviousMonth;
			IsProductionAdjustmentsIncluded = true;
			IsProviderSectionsIncluded = true;
			IsHelpTextIncluded = true;
			UseProcedureDate = true;
			IsDoubleTimeIncluded = false;
		}

		public string[] Providers { get; set; }

		public bool HideInactive { get; set; }

		public bool UseProcedureDate { get; set; }

		/// <summary>
		/// This date is left out of JSON and data-contract output, so it must be set again after
		/// loading.
		/// </summary>
		[JsonIgnore]
		[IgnoreDataMember]
		public System.DateTime RangeStartDate { get; set; }
		
		[JsonIgnore]
		[IgnoreDataMember]
		public System.DateTime RangeEndDate { get; set; }

		public FilterDateRange DateRange { get; set; }

		public bool UseManualRange { get; set; }

		public bool IsProductionAdjustmentsIncluded { get; set; }

		public bool IsProviderSectionsIncluded { get; set; }

		public bool IsHelpTextIncluded { get; set; }

		public bool IsDoubleTimeIncluded { get; set; }

		public override IThemeEngineTheme GetDefaultTheme()
		{
			// The default theme is a fresh instance carrying the constructor's values.
			return new ReportTheme();
		}

		/// <summary>
		/// With a manual range the range kind is set to PreviousMonth; otherwise the dates are reset to
		/// the previous month relative to today.
		/// </summary>
		public override void OnSave()
		{
			base.OnSave();
			if (UseManualRange)
			{
				DateRange = FilterDateRange.PreviousMonth;
			}
			else
			{
				RangeStartDate = DateTimeExtensions.PrevMonthStart(System.DateTime.Today);
				RangeEndDate = DateTimeExtensions.PrevMonthEnd(System.DateTime.Today);
			}
		}

		public override void OnLoad()
		{
			base.OnLoad();
			// Only when BasedOn is null are the dates recomputed; otherwise they stay as loaded.
			if (BasedOn == null)
			{
				RangeStartDate = DateTimeExtensions.PrevMonthStart(System.DateTime.Today);
				RangeEndDate = DateTimeExtensions.PrevMonthEnd(System.DateTime.Today);
			}
		}
    }
}
