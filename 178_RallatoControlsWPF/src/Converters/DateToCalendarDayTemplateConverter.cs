/*
 * Chooses the ControlTemplate for one calendar day cell from seven bound values read by position:
 * values[0] (selectedDate), range from and to, selected from and to, the display date and one more
 * date. Missing selected bounds fall back to the range bounds. A day whose month differs from the
 * display date's gets NotSelectedTemplate. Otherwise the range-start, range-end and inside-range
 * checks run in that order, the first non-null template wins, and NotSelectedTemplate is the
 * fallback.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using Rallato.Common.Helpers;

namespace Rallato.Controls.WPF.Converters
{
	public class DateToCalendarDayTemplateConverter : IMultiValueConverter
	{
		/// <summary>
		/// A template property left null acts like no match, so Convert moves on to the next check
		/// instead of stopping there.
		/// </summary>
		public ControlTemplate StartRangeTemplate { get; set; }
		public ControlTemplate StartRangeSingleTemplate { get; set; }
		public ControlTemplate EndRangeTemplate { get; set; }
		public ControlTemplate EndRangeSingleTemplate { get; set; }
		public ControlTemplate WeekStartTemplate { get; set; }
		public ControlTemplate WeekEndTemplate { get; set; }
		public ControlTemplate WeekSingleTemplate { get; set; }
		public ControlTemplate InRangeTemplate { get; set; }
		public ControlTemplate NotSelectedTemplate { get; set; }

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			var selectedDate = values.ElementAtOrDefault(0) as DateTime?;
			var from = values.ElementAtOrDefault(1) as DateTime?;
			var to = values.ElementAtOrDefault(2) as DateTime?;
			var selectedFrom = values.ElementAtOrDefault(3) as DateTime?;
			var selectedTo = values.ElementAtOrDefault(4) as DateTime?;
			var displayDate = values.ElementAtOrDefault(5) as DateTime?;
			var date = values.ElementAtOrDefault(6) as DateTime?;

			// A single set bound keeps the other one null; only when both are null do the range
			// bounds replace them.
			if (selectedFrom == null && selectedTo == null)
			{
				selectedFrom = from;
				selectedTo = to;
			}

			ControlTemplate template = null;

			if (selectedDate != null && displayDate != null)
			{
				// Only month numbers are compared, so January of another year still passes this
				// test.
				if (selectedDate.Value.Month != displayDate.Value.Month)
				{
					template = NotSelectedTemplate;
				}
			}
			if (template == null)
			{
				template = GetTemplateForRangeStartDate(date, selectedDate, selectedFrom, selectedTo);
			}
			if (template == null)
			{
				template = GetTemplateForRangeEndDate(date, selectedDate, selectedFrom, selectedTo);
			}
			if (template == null)
			{
				template = GetTemplateForDateWithinRange(selectedDate, selectedFrom, selectedTo, displayDate);
			}
			return template ?? NotSelectedTemplate;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// With both bounds set, a day equal to from gets StartRangeSingleTemplate when from equals
		/// to or the day equals its own WeekEnd() or MonthEnd(), else StartRangeTemplate. With one
		/// bound set, the two date arguments must be equal, and matching the set bound gives the
		/// single variant.
		/// </summary>
		private ControlTemplate GetTemplateForRangeStartDate(DateTime? selectedDate, DateTime? date, DateTime? from, DateTime? to)
		{
			if (date != selectedDate && (from == null || to == null))
			{
				return null;
			}
			if ((from != null && to == null) || (from == null && to != null))
			{
				if (from == date || to == date)
				{
					return StartRangeSingleTemplate;
				}
			}
			if (from != null && to == null)
			{
				if (from == date)
				{
					return StartRangeSingleTemplate;
				}
			}
			if (from != null && to != null)
			{
				if (from == date && from == to)
				{
					return StartRangeSingleTemplate;
				}
			}
			if (from != null && to != null)
			{
				if (from == date)
				{
					if (date == date.Value.WeekEnd() || date == date.Value.MonthEnd())
					{
						return StartRangeSingleTemplate;
					}
					return StartRangeTemplate;
				}
			}
			return null;
		}

		/// <summary>
		/// Mirror of the start check: a day equal to a set to gets EndRangeSingleTemplate when it
		/// equals its WeekStart() or MonthStart(), else EndRangeTemplate. A missing bound never
		/// matches here.
		/// </summary>
		private ControlTemplate GetTemplateForRangeEndDate(DateTime? selectedDate, DateTime? date, DateTime? from, DateTime? to)
		{
			if (date != selectedDate && (from == null || to == null))
			{
				return null;
			}
			if (from != null && to != null)
			{
				if (to == date)
				{
					if (date == date.Value.WeekStart() || date == date.Value.MonthStart())
					{
						return EndRangeSingleTemplate;
					}
					return EndRangeTemplate;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns null unless the day and both bounds are set and from &lt;= day &lt;= to. Inside
		/// the range, a day equal to the display date's MonthEnd() gets WeekEndTemplate and one
		/// equal to its MonthStart() gets WeekStartTemplate; each becomes WeekSingleTemplate when
		/// the day also equals the opposite week edge. Other days at WeekStart() or WeekEnd() get
		/// those templates, and the rest get InRangeTemplate.
		/// </summary>
		private ControlTemplate GetTemplateForDateWithinRange(DateTime? date, DateTime? from, DateTime? to, DateTime? displayDate)
		{
			if (from != null && to != null && date != null)
			{
				if (date < from || date > to)
				{
					return null;
				}
			}
			else
			{
				return null;
			}
			if (displayDate != null && date == displayDate.Value.MonthEnd() && date >= date.Value.WeekStart() && date <= date.Value.WeekEnd())
			{
				if (date == date.Value.WeekStart())
				{
					return WeekSingleTemplate;
				}
				return WeekEndTemplate;
			}
			if (displayDate != null && date == displayDate.Value.MonthStart() && date >= date.Value.WeekStart() && date <= date.Value.WeekEnd())
			{
				if (date == date.Value.WeekEnd())
				{
					return WeekSingleTemplate;
				}
				return WeekStartTemplate;
			}
			if (date == date.Value.WeekStart())
			{
				return WeekStartTemplate;
			}
			if (date == date.Value.WeekEnd())
			{
				return WeekEndTemplate;
			}
			return InRangeTemplate;
		}
	}
}
