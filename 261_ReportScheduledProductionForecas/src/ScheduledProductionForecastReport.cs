/*
 * Builds the scheduled production forecast report. It widens the requested range to whole months,
 * loads week schedules and appointments, and runs the practice goals analyzer over them. From the
 * results it assembles per-provider sections, an all-provider total, daily rows, optional monthly
 * rows and charts into a ReportData. Generate drives the flow, and each helper filters providers
 * against the selected IDs and their inactive status. Each helper also rebuilds daily schedules
 * through the daily schedule service, using the practice default week and the practice custom
 * weeks. A practice schedule is recognised by type Practice together with the id "-PR-".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Progress;
using Rallato.Common.Repository;
using Report.Common;
using Report.Common.Models;
using Report.Common.Models.Charts;
using Report.Common.ReportBase;
using Report.Common.Services;
using Report.ScheduledProductionForecast.Models;
using Rallato.Common.Helpers;

namespace Report.ScheduledProductionForecast
{
    /// <summary>
    /// Implements IReport: Title and GetTemplate come from resources, and Generate returns the
    /// ReportData typed as object.
    /// </summary>
    public class ScheduledProductionForecastReport : IReport
    {
        /// <summary>
        /// The caller's options with their range left unwidened; display ranges and day filtering
        /// use these dates, while loading uses the widened copy from BuildOptionsForSearch.
        /// </summary>
        private readonly ReportOptionsData _options;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IPracticeGoalsAnalyzerService _practiceGoalsAnalyzerService;
        private readonly IDailyScheduleService _dailyScheduleService;
        private readonly IDateService _dateService;
        private readonly ReportHeaderDirector _headerDirector;

        public ScheduledProductionForecastReport(ReportOptionsData options, IUnitOfWork unitOfWork,
            IPracticeGoalsAnalyzerService practiceGoalsAnalyzerService, IDailyScheduleService dailyScheduleService,
            IDateService dateService, ReportHeaderDirector headerDirector)
        {
            _options = options;
            _unitOfWork = unitOfWork;
            _practiceGoalsAnalyzerService = practiceGoalsAnalyzerService;
            _dailyScheduleService = dailyScheduleService;
            _dateService = dateService;
            _headerDirector = headerDirector;
        }

        public string Title => Properties.Resources.Title;

        /// <summary>
        /// Generates data for report
        /// </summary>
        /// <returns>Generated report data that is specific to this report</returns>
        public object Generate()
        {
            var schedulesRepository = _unitOfWork.GetRepository<WeekSchedule>();
            var appointmentsRepository = _unitOfWork.GetRepository<Appointment>();

            // Copy whose start is moved to MonthStart and end to MonthEnd, so loaded schedules,
            // appointments and goals span whole months for the monthly section.
            var options = BuildOptionsForSearch();

            var schedules = schedulesRepository.LoadAdHocByKey("ProviderSchedulesFilterKey", options);
            var appointments = appointmentsRepository
                .LoadAdHocByKey("AppointmentFilterKey", options.RangeStartDate, options.RangeEndDate, options.Providers);

            var providers = _unitOfWork.GetRepository<Provider>().LoadAll();
            // Active providers are always kept; inactive ones only when today is on or after the
            // report start, e.g. a range starting next month drops every inactive provider, while
            // a range starting last week keeps them.
            var reportProviders = providers.Where(p => !p.IsInactive || _dateService.GetToday() >= _options.RangeStartDate).ToList();

            // Only selected provider IDs that also appear in reportProviders are analyzed, over
            // the widened range.
            var goalAnalyzerOptions = new PracticeGoalsAnalyzerOptions(
                options.Providers.Where(p => reportProviders.Any(r => r.Id == p)).ToList(), options.RangeStartDate, options.RangeEndDate, true);

            var goals = _practiceGoalsAnalyzerService.AnalyzePracticeGoals(goalAnalyzerOptions, appointments, schedules);

            // The first practice schedule of Default week type, or the service default when none
            // was loaded; its TimeUnit is used by every section below.
            var practiceDefault = schedules.FirstOrDefault(s => PracticeSelector(s, false)) ?? _dailyScheduleService.GetDefaultSchedule();

            // DailyData flattens every provider's goals into (date, amount) pairs, so a day's goal
            // later becomes the sum across providers.
            var data = new ReportData
            {
                Options = _options,
                Providers = BuildProviderSection(schedules, appointments, reportProviders, options, goals, practiceDefault),
                DailyData = BuildDailyData(goals.SelectMany(g => g.Value.Select(p => (p.Key, p.Value))), appointments, schedules, reportProviders, practiceDefault),
                Header = _headerDirector.Construct(new ReportHeaderBuilder()
                    .WithTitle(Title)
                    .WithDateString("Provider schedules and appointments for", _options.RangeStartDate, _options.RangeEndDate)
                    .WithSelectedProviders(_options.Providers))
            };

            // The daily total is derived from the daily rows just built, so it must follow their
            // creation.
            data.DailyTotal = new DailyGoalData(data.DailyData, practiceDefault.TimeUnit);
                
            // Monthly data is also needed when only the comparison chart is requested, since
            // charts read it from the report data.
            if (_options.AreMonthlyGoalsIncluded || _options.IsProviderGoalsComparisonChartIncluded)
            {
                data.MonthlyData = BuildMonthlyData(schedules, reportProviders, options, goals, practiceDefault);
            }

            // Charts are built while MonthlyData is still set, before it may be removed below.
            data.Charts = ChartsSection.FromReportData(data).BuildCharts(_options).ToList();
            
            // Monthly rows that were built only for the chart are dropped so they are not rendered
            // as a section.
            if (!_options.AreMonthlyGoalsIncluded)
            {
                data.MonthlyData = null;
            }
            return data;
        }

        /// <summary>
        /// Builds options to be used in the Datafilter
        /// </summary>
        /// <returns>Datafilter Options</returns>
        private ReportOptionsData BuildOptionsForSearch()
        {
            // Cloning keeps _options unchanged, because the rest of the report still needs the
            // original start and end dates.
            var options = _options.Clone();
            options.RangeEndDate = _options.RangeEndDate.MonthEnd();
            options.RangeStartDate = _options.RangeStartDate.MonthStart();

            return options;
        }

        /// <summary>
        /// Returns if schedule provided is practice default.
        /// </summary>
        /// <param name="isCustom"> Flag to show if practice schedule is custom </param>
        /// <returns>True if the schedule is a practice schedule.</returns>
        private bool PracticeSelector(WeekSchedule schedule, bool isCustom)
        {
            // Both type and the "-PR-" id must match; isCustom then selects Custom versus Default
            // week type.
            if (schedule.Type == EResourceType.Practice && schedule.Id == "-PR-")
            {
                return schedule.ScheduleType == (isCustom ? WeekSchedule.WeekType.Custom : WeekSchedule.WeekType.Default);
            }
            return false;
        }

        private List<ProviderData> BuildProviderSection(IEnumerable<WeekSchedule> schedules,
            IEnumerable<Appointment> appointments, IEnumerable<Provider> providers, ReportOptionsData searchOptions,
            IReadOnlyDictionary<string, Dictionary<DateTime, GoalVarianceAmount>> goals,  WeekSchedule practiceDefault)
        {
            var providerReports = new List<ProviderData>();

            // Custom practice weeks are passed to BuildDailySchedules next to the practice
            // default.
            var practiceCustom = schedules.Where(s => PracticeSelector(s, true)).ToList();
            var selectedProviders = providers.Where(p => _options.Providers.Contains(p.Id)).ToList();
            var today = _dateService.GetToday();

            // Same inactive rule as in Generate, applied to the selected providers only; providers
            // without an entry in goals are skipped below.
            foreach (var provider in selectedProviders.Where(p => !p.IsInactive || _options.RangeStartDate <= today))
            {
                if (goals.TryGetValue(provider.Id, out var providerGoals))
                {
                    var providerSchedules = schedules.Where(s => s.Id == provider.Id && s.Type == EResourceType.Provider);
                    // Schedules are built over the widened search range, while ProviderData
                    // receives the caller's range and today.
                    var dailySchedules = _dailyScheduleService.BuildDailySchedules(searchOptions.RangeStartDate, searchOptions.RangeEndDate, providerSchedules, practiceDefault, practiceCustom);
                    var p = new ProviderData(provider.ToString("id<I>"), provider.IsInactive, practiceDefault.TimeUnit,
                        _options.RangeStartDate, _options.RangeEndDate, today,
                        appointments.Where(a => a.Provider == provider.Id), dailySchedules, providerGoals,
                        _options.IsDoubleTimeIncluded);

                    // Providers with no data produce no section.
                    if (p.IsAnyData)
                    {
                        providerReports.Add(p);
                    }
                }
            }

            // The total is built from the provider sections before they may be cleared, so it
            // still reflects them when sections are hidden.
            var allProvider = BuildAllProvider(providerReports, searchOptions, schedules, practiceDefault, practiceCustom);

            if (!_options.AreProviderSectionsIncluded)
            {
                providerReports.Clear();
            }

            // The all-provider entry is always appended last, so the returned list is never empty.
            providerReports.Add(allProvider);

            return providerReports;
        }

        private ProviderData BuildAllProvider(IEnumerable<ProviderData> providersData, ReportOptionsData searchOptions,
            IEnumerable<WeekSchedule> schedules, WeekSchedule practiceDefault, IEnumerable<WeekSchedule> practiceCustom)
        {
            // Practice schedules of either week type are passed here, with the default and custom
            // weeks as fallbacks.
            var dailyPracticalSchedules = _dailyScheduleService.BuildDailySchedules(searchOptions.RangeStartDate, searchOptions.RangeEndDate,
                    schedules.Where(s => s.Id == "-PR-" && s.Type == EResourceType.Practice), practiceDefault, practiceCustom);

            return new ProviderData(practiceDefault.TimeUnit, _options.RangeStartDate, _options.RangeEndDate,
                dailyPracticalSchedules, providersData);
        }

        /// <summary>
        /// Builds Daily information for summary end.
        /// </summary>
        /// <param name="defaultWeek">default practice schedule</param>
        private List<DailyGoalData> BuildDailyData(IEnumerable<(DateTime, GoalVarianceAmount)> goals, IEnumerable<Appointment> appointments, IEnumerable<WeekSchedule> weeks, IEnumerable<Provider> providers, WeekSchedule defaultWeek)
        {
            var dailyGoals = new List<DailyGoalData>();
            // Goals cover the widened range, so dates outside the caller's range and zero amounts
            // are dropped here.
            var allGoals = goals.Where(g => !g.Item2.IsZero && g.Item1 <= _options.RangeEndDate && g.Item1 >= _options.RangeStartDate).ToList();
            var allAppointments = appointments.Where(a => a.Date <= _options.RangeEndDate && a.Date >= _options.RangeStartDate).ToList();
            var practiceSchedules = weeks.Where(w => PracticeSelector(w, true)).ToList();
            var today = _dateService.GetToday();
            var selectedProviders = providers.Where(p => _options.Providers.Contains(p.Id)).ToList();
            // Each day of the caller's range gets a row candidate, even when it has no goals.
            var days = _options.RangeStartDate.EachDayTo(_options.RangeEndDate).ToList();

            foreach (var day in days)
            {
                // Several providers can have goals on the same day; e.g. goals of 1000 and 500
                // give a GoalValue of 1500.
                var goal = allGoals.Where(g => g.Item1 == day).ToList();
                var dayAppointments = allAppointments.Where(a => a.Date == day).ToList();
                DailyGoalData dayGoal = null;
                if (goal.Any())
                {
                    dayGoal = new DailyGoalData(goal.Sum(g => g.Item2.GoalValue), goal.Sum(g => g.Item2.AmountValue), day);
                }
                // Days without goals start from an empty DailyGoalData so appointment and schedule
                // figures can still be filled in.
                dayGoal = dayGoal ?? new DailyGoalData(day);
                // This second instance computes appointment and schedule figures from dayGoal;
                // only the five values below are copied back, keeping the summed goal and amount
                // in dayGoal.
                var createdDayGoal = new DailyGoalData(dayAppointments, selectedProviders, weeks, defaultWeek, practiceSchedules, day, today, dayGoal, _dailyScheduleService, _options.IsDoubleTimeIncluded);
                dayGoal.Appointments = createdDayGoal.Appointments;
                dayGoal.AppointmentsValue = createdDayGoal.AppointmentsValue;
                dayGoal.IsNotFullProduction = createdDayGoal.IsNotFullProduction;
                dayGoal.ScheduledTime = createdDayGoal.ScheduledTime;
                dayGoal.NotScheduledTime = createdDayGoal.NotScheduledTime;
                // Days with nothing to show are left out of the rows.
                if (dayGoal.HasAnyData)
                {
                    dailyGoals.Add(dayGoal);
                }
            }

            return dailyGoals;
        }

        private List<MonthlyGoalData> BuildMonthlyData(IEnumerable<WeekSchedule> schedules, IEnumerable<Provider> providers,
            ReportOptionsData searchOptions, IReadOnlyDictionary<string, Dictionary<DateTime, GoalVarianceAmount>> goals, WeekSchedule practiceDefault)
        {
            var providerMonthly = new List<MonthlyGoalData>();
            var practiceCustom = schedules.Where(s => PracticeSelector(s, true)).ToList();
            var selectedProviders = providers.Where(p => _options.Providers.Contains(p.Id)).ToList();
            var today = _dateService.GetToday();
            // Months run over the widened range, so the first and last months are covered in full.
            foreach (var month in searchOptions.RangeStartDate.EachMonthTo(searchOptions.RangeEndDate).ToList())
            {
                var monthEnd = month.MonthEnd();
                var goalData = new MonthlyGoalData(month);
                var monthGoals = new List<ProviderMonthlyGoalData>();
                // Inactive providers are included only for months starting on or before today.
                foreach (var provider in selectedProviders.Where(p => !p.IsInactive || month <= today))
                {
                    if (goals.TryGetValue(provider.Id, out var providerGoals))
                    {
                        var providerSchedules = schedules.Where(s => s.Id == provider.Id && s.Type == EResourceType.Provider);
                        var dailySchedules = _dailyScheduleService.BuildDailySchedules(month, monthEnd, providerSchedules, practiceDefault, practiceCustom);
                        // Only this month's goal entries are passed, matching the month's daily
                        // schedules.
                        var monthGoal = new ProviderMonthlyGoalData(provider.ToString("id<I>"), dailySchedules, 
                            providerGoals.Where(g => g.Key <= monthEnd && g.Key >= month).Select(g => g.Value).ToList());
                        if (monthGoal.HasAnyData)
                        {
                            monthGoals.Add(monthGoal);
                        }
                    }
                }

                // Months where no provider has data are omitted, and their total is never
                // computed.
                if (monthGoals.Any())
                {
                    goalData.Providers = monthGoals;
                    goalData.Total = BuildMonthlyTotal(month, monthEnd, monthGoals, practiceDefault, schedules, practiceCustom);
                    providerMonthly.Add(goalData);
                }
            }

            return providerMonthly;
        }

        private ProviderMonthlyGoalData BuildMonthlyTotal(DateTime start, DateTime end, IEnumerable<ProviderMonthlyGoalData> monthlyProviders, WeekSchedule practiceDefault,
            IEnumerable<WeekSchedule> schedules, IEnumerable<WeekSchedule> practiceCustom)
        {
            // Practice schedules are rebuilt for just this month's span.
            var dailyPracticalSchedules = _dailyScheduleService.BuildDailySchedules(start, end,
                schedules.Where(s => s.Id == "-PR-" && s.Type == EResourceType.Practice), practiceDefault, practiceCustom);

            return new ProviderMonthlyGoalData(monthlyProviders, dailyPracticalSchedules);
        }

        /// <summary>
        /// The template comes from resources, like Title.
        /// </summary>
        public string GetTemplate() => Properties.Resources.Template;
    }
}
