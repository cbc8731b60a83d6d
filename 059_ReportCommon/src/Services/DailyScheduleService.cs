/*
 * Works out practice working time per calendar day from weekly schedules. BuildDailySchedules
 * fills one entry per day across whole months with the default week's total minutes for that
 * weekday. It then overwrites entries with custom week schedules, recurring yearly holidays and
 * custom holidays, in that order, so holidays win over custom weeks. GetWorkingMinutes answers for
 * a single date with the set of minute-of-day values worked, checking holidays first, then a
 * custom schedule for the date's week, then the default week.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Helpers;
using Rallato.PORep.Practice;
using Report.Common.Models;

namespace Report.Common.Services
{
	public class DailyScheduleService : IDailyScheduleService
	{
		public Dictionary<DateTime, int> BuildDailySchedules(
			DateTime rangeStart,
			DateTime rangeEnd,
			IEnumerable<WeekSchedule> targetSchedules,
			WeekSchedule defaultWeek,
			IEnumerable<WeekSchedule> customHolidays)
		{
			var scheduleData = new Dictionary<DateTime, int>();
			// A default-type schedule in targetSchedules takes precedence over defaultWeek for
			// totals, but defaultWeek still supplies the recurring holidays later.
			var defaultSchedule = targetSchedules.FirstOrDefault(schedule => schedule.ScheduleType == WeekSchedule.WeekType.Default) ?? defaultWeek;

			// Covers full months: a range of Jan 15 to Mar 3 yields every day from Jan 1 to Mar
			// 31, and weekdays missing from Total get 0.
			for (var date = rangeStart.MonthStart(); date <= rangeEnd.MonthEnd(); date = date.AddDays(1))
			{
				scheduleData.Add(date, defaultSchedule.Total.ContainsKey(date.DayOfWeek) ? defaultSchedule.Total[date.DayOfWeek] : 0);
			}

			ApplyCustomWeekSchedule(scheduleData, targetSchedules);
			ApplyPracticeHolidays(scheduleData, defaultWeek, rangeStart, rangeEnd);
			ApplyPracticeCustomHolidays(scheduleData, customHolidays);

			return scheduleData;
		}

		public HashSet<short> GetWorkingMinutes(DateTime date, IEnumerable<WeekSchedule> targetSchedules, WeekSchedule defaultWeek, IEnumerable<WeekSchedule> customHolidays)
		{
			var workingMinutes = new HashSet<short>();
			var weekStart = date.WeekStart();
			var customSchedule = customHolidays.FirstOrDefault(s => s.ScheduleType == WeekSchedule.WeekType.Custom && s.StartDate == weekStart);
			bool isHoliday;
			if (customSchedule != null && customSchedule.Holidays.TryGetValue(date, out isHoliday) && isHoliday)
			{
				return workingMinutes;
			}

			// Recurring holidays match on month and day only, so a holiday stored with any year
			// applies in every year.
			if (defaultWeek.Holidays.Any(h => h.Value && h.Key.Month == date.Month && h.Key.Day == date.Day))
			{
				return workingMinutes;
			}

			var currentSchedule = targetSchedules.FirstOrDefault(s => s.ScheduleType == WeekSchedule.WeekType.Custom && s.StartDate == weekStart);

			// A custom week is decided in order: a holiday gives no minutes, a nonzero total gives
			// that week's shift minutes, a listed zero day gives none, and anything else falls
			// through to the default schedule.
			if (currentSchedule != null)
			{
				if (currentSchedule.Holidays.TryGetValue(date, out isHoliday) && isHoliday)
				{
					return workingMinutes;
				}

				short total;
				if (currentSchedule.Total.TryGetValue(date.DayOfWeek, out total) && total != 0)
				{
					return GetWorkingMinutes(currentSchedule, date.DayOfWeek);
				}
				
				if (currentSchedule.ZeroDay.Contains(date.DayOfWeek))
				{
					return workingMinutes;
				}
			}

			var defaultSchedule = targetSchedules.FirstOrDefault(s => s.ScheduleType == WeekSchedule.WeekType.Default) ?? defaultWeek;

			return GetWorkingMinutes(defaultSchedule, date.DayOfWeek);
		}

		public WeekSchedule GetDefaultSchedule()
		{
			return new WeekSchedule(PracticeSchedule.GetDefaultPracticeSchedule(null));
		}

		/// <summary>
		/// Unions the weekday's three shift ranges into one set, so minutes where shifts overlap
		/// are counted once.
		/// </summary>
		private HashSet<short> GetWorkingMinutes(WeekSchedule week, DayOfWeek dayOfWeek)
		{
			var result = new HashSet<short>();
			TimeSpan shift1Start, shift2Start, shift3Start, shift1End, shift2End, shift3End;

			switch(dayOfWeek)
			{
				case DayOfWeek.Sunday:
					shift1Start = week.Sunday_start_time1;
					shift2Start = week.Sunday_start_time2;
					shift3Start = week.Sunday_start_time3;
					shift1End = week.Sunday_end_time1;
					shift2End = week.Sunday_end_time2;
					shift3End = week.Sunday_end_time3;
					break;
				case DayOfWeek.Monday:
					shift1Start = week.Monday_start_time1;
					shift2Start = week.Monday_start_time2;
					shift3Start = week.Monday_start_time3;
					shift1End = week.Monday_end_time1;
					shift2End = week.Monday_end_time2;
					shift3End = week.Monday_end_time3;
					break;
				case DayOfWeek.Tuesday:
					shift1Start = week.Tuesday_start_time1;
					shift2Start = week.Tuesday_start_time2;
					shift3Start = week.Tuesday_start_time3;
					shift1End = week.Tuesday_end_time1;
					shift2End = week.Tuesday_end_time2;
					shift3End = week.Tuesday_end_time3;
					break;
				case DayOfWeek.Wednesday:
					shift1Start = week.Wednesday_start_time1;
					shift2Start = week.Wednesday_start_time2;
					shift3Start = week.Wednesday_start_time3;
					shift1End = week.Wednesday_end_time1;
					shift2End = week.Wednesday_end_time2;
					shift3End = week.Wednesday_end_time3;
					break;
				case DayOfWeek.Thursday:
					shift1Start = week.Thursday_start_time1;
					shift2Start = week.Thursday_start_time2;
					shift3Start = week.Thursday_start_time3;
					shift1End = week.Thursday_end_time1;
					shift2End = week.Thursday_end_time2;
					shift3End = week.Thursday_end_time3;
					break;
				case DayOfWeek.Friday:
					shift1Start = week.Friday_start_time1;
					shift2Start = week.Friday_start_time2;
					shift3Start = week.Friday_start_time3;
					shift1End = week.Friday_end_time1;
					shift2End = week.Friday_end_time2;
					shift3End = week.Friday_end_time3;
					break;
				case DayOfWeek.Saturday:
					shift1Start = week.Saturday_start_time1;
					shift2Start = week.Saturday_start_time2;
					shift3Start = week.Saturday_start_time3;
					shift1End = week.Saturday_end_time1;
					shift2End = week.Saturday_end_time2;
					shift3End = week.Saturday_end_time3;
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(dayOfWeek));
			}

			CalculateMinutes(shift1Start, shift1End).ForEach(m => result.Add(m));
			CalculateMinutes(shift2Start, shift2End).ForEach(m => result.Add(m));
			CalculateMinutes(shift3Start, shift3End).ForEach(m => result.Add(m));

			return result;
		}

		private HashSet<short> CalculateMinutes(TimeSpan start, TimeSpan end)
		{
			// Only hours and minutes are used, so seconds and any Days part are dropped.
			var startMinute = start.Hours * 60 + start.Minutes;
			var endMinute = end.Hours * 60 + end.Minutes;

			// The range is half-open: 09:00 to 09:03 gives 540, 541 and 542. Equal start and end
			// give an empty set, and an end before the start makes Enumerable.Range throw
			// ArgumentOutOfRangeException.
			return new HashSet<short>(Enumerable.Range(startMinute, endMinute - startMinute).Select(t => (short)t));
		}

		private void ApplyPracticeCustomHolidays(IDictionary<DateTime, int> scheduleData, IEnumerable<WeekSchedule> customHolidays)
		{
			// Any true holiday in any custom schedule zeroes its date, but only for dates already
			// in the map, so dates outside the built months are ignored.
			customHolidays.SelectMany(practice => practice.Holidays)
				.Where(holiday => holiday.Value && scheduleData.ContainsKey(holiday.Key))
				.ForEach(holiday => scheduleData[holiday.Key] = 0);
		}
		private void ApplyPracticeHolidays(IDictionary<DateTime, int> scheduleData, WeekSchedule defaultWeek, DateTime rangeStart, DateTime rangeEnd)
		{
			foreach (var holiday in defaultWeek.Holidays.Where(h => h.Value)) // filter out not selected
			{
				// Expands each recurring holiday into every year from the range's start year
				// through its end year; a Dec 25 holiday over 2023 to 2024 gives two dates, each
				// kept only if it is in the map.
				foreach (var d in Enumerable.Range(rangeStart.Year, rangeEnd.Year - rangeStart.Year + 1)
					.Where(year => DateTime.DaysInMonth(year, holiday.Key.Month) >= holiday.Key.Day) // filter out years with no such day (e.g. feb 29 is not valid day of a non-leap year)
					.Select(year => new DateTime(year, holiday.Key.Month, holiday.Key.Day))
					.Where(scheduleData.ContainsKey))
				{
					scheduleData[d] = 0;
				}
			}
		}

		private void ApplyCustomWeekSchedule(IDictionary<DateTime, int> scheduleData, IEnumerable<WeekSchedule> targetSchedules)
		{
			targetSchedules.Where(schedule => schedule.ScheduleType == WeekSchedule.WeekType.Custom)
				.ForEach(schedule =>
				{
					DateTime weekStart = schedule.StartDate;
					
					// Select returns the captured weekStart variable, which is read lazily after
					// each increment below. This walks consecutive days from StartDate, one per
					// Holidays entry, so seven entries starting on a Monday give Monday through
					// Sunday.
					foreach(var date in schedule.Holidays.Select(_ => weekStart))
					{
						if(scheduleData.ContainsKey(date))
						{
							bool isHoliday;
							// Per day: a true holiday zeroes it; otherwise a nonzero total for
							// that weekday replaces the default value; otherwise a listed zero day
							// zeroes it. If none of these applies, the default value stays.
							if(schedule.Holidays.TryGetValue(date, out isHoliday) && isHoliday)
							{
								scheduleData[date] = 0;
							}
							else
							{
								short totalMinutes;
								if (schedule.Total.TryGetValue(weekStart.DayOfWeek, out totalMinutes) && totalMinutes != 0)
								{
									scheduleData[date] = totalMinutes;
								}
								else if (schedule.ZeroDay.Contains(weekStart.DayOfWeek))
								{
									scheduleData[date] = 0;
								}
							}
						}

						// Advances even for dates outside the map, so later days stay aligned with
						// their entries.
						weekStart = weekStart.AddDays(1);
					}

				});
		}
	}
}
