/*
 * Carries the chosen report options to the data layer. A theme is copied into it, and the filter
 * builders read it.
 */
using Rallato.Common.Helpers;
using Report.Common.Models;
using System;

namespace Report.ScheduleSummary.Models
{
	public class ReportOptionsData
	{
		public ReportOptionsData()
		{

		}

		public ReportOptionsData(ReportTheme theme)
		{
			// The properties mirror those of the same name on ReportTheme. A new option has to be
			// added to both classes to be copied across.
			CloneHelper.ShallowClone(theme, this);
		}

		public string[] Providers { get; set; }

		public bool HideInactive { get; set; }

		public bool UseProcedureDate { get; set; }

		public DateTime RangeStartDate { get; set; }

		public DateTime RangeEndDate { get; set; }

		public FilterDateRange DateRange { get; set; }

		public bool UseManualRange { get; set; }

		public bool IsProductionAdjustmentsIncluded { get; set; }

		public bool IsProviderSectionsIncluded { get; set; }

		public bool IsHelpTextIncluded { get; set; }

		public bool IsDoubleTimeIncluded { get; set; }
	}
}
