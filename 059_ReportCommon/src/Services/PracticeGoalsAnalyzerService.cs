/*
 * Compares daily production with daily goals for each selected provider over a date range. Goals
 * come from the Goals repository as one amount per provider per month. They are spread over the
 * days in proportion to the provider's scheduled hours, which the daily schedule service builds
 * from provider and practice schedules. Production is summed per provider and day from the
 * transactions. AnalyzePracticeGoals then pairs the two maps day by day into GoalVarianceAmount
 * values, using a null goal or zero production where a side has no figure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Helpers;
using Rallato.Common.Progress;
using Rallato.Common.Repository;
using Report.Common.Models;

namespace Report.Common.Services
{
    public class PracticeGoalsAnalyzerService : IPracticeGoalsAnalyzerService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IDailyScheduleService _dailyScheduleService;

        public PracticeGoalsAnalyzerService(IUnitOfWork unitOfWork, IDailyScheduleService dailyScheduleService)
        {
            _unitOfWork = unitOfWork;
            _dailyScheduleService = dailyScheduleService;
        }

        public Dictionary<string, Dictionary<DateTime, GoalVarianceAmount>> AnalyzePracticeGoals(
            PracticeGoalsAnalyzerOptions options,
            IEnumerable<IProduction> transactions,
            IEnumerable<WeekSchedule> schedules)
        {
            var goalsData = this.CalculateDailyGoalsData(options, schedules);
            var productionData = this.CalculateDailyProductionData(options, transactions);

            var result = new Dictionary<string, Dictionary<DateTime, GoalVarianceAmount>>();
            foreach (var providerId in options.SelectedProviders)
            {
                //skip provider is not available in goals or production
                if (!productionData.TryGetValue(providerId, out Dictionary<DateTime, decimal> productionByDate) &
                    !goalsData.TryGetValue(providerId, out Dictionary<DateTime, decimal?> goalsByDate))
                {
                    continue;
                }

                var providerResult = new Dictionary<DateTime, GoalVarianceAmount>();
                foreach (var date in options.RangeStart.EachDayTo(options.RangeEnd))
                {
                    var goal = goalsByDate?.ContainsKey(date) == true ? goalsByDate[date] : null;
                    var production = productionByDate?.ContainsKey(date) == true ? productionByDate[date] : 0M;
                    var item = new GoalVarianceAmount(goal, production);
                    providerResult.Add(date, item);
                }

                result.Add(providerId, providerResult);
            }

            return result;
        }

        private bool PracticeSelector(WeekSchedule schedule, bool isCustom)
        {
            // Matches the practice-level schedule, where a ScheduleType of 0 counts as custom and
            // 1 counts as the default.
            return schedule.Id == "-PR-"
                   && schedule.Type == EResourceType.Practice
                   && (int)schedule.ScheduleType == (isCustom ? 0 : 1);
        }

        private Dictionary<string, Dictionary<DateTime, decimal?>> CalculateDailyGoalsData(PracticeGoalsAnalyzerOptions options, IEnumerable<WeekSchedule> schedules)
        {
            var result = new Dictionary<string, Dictionary<DateTime, decimal?>>();

            // With no providers, the repository is not queried at all.
            if (!options.SelectedProviders.Any())
            {
                return result;
            }

            var goalData = this._unitOfWork.GetRepository<Goals>().LoadAdHocByKey("ProviderGoalsFilterKey", options.SelectedProviders, options.RangeStart, options.RangeEnd);
            // The first default practice schedule in the input wins, and without one the service's
            // default is used.
            var practiceDefaultSchedule = schedules.FirstOrDefault(schedule => this.PracticeSelector(schedule, false))
                          ?? this._dailyScheduleService.GetDefaultSchedule();
            var practiceCustomSchedules = schedules.Where(schedule => this.PracticeSelector(schedule, true)).ToList();

            foreach (var provider in options.SelectedProviders)
            {
                // Each selected provider is added once here, so a provider listed twice makes Add
                // throw.
                result.Add(provider, new Dictionary<DateTime, decimal?>());

                var scheduleData = this._dailyScheduleService.BuildDailySchedules(
                    options.RangeStart, options.RangeEnd,
                    schedules.Where(s => s.Id == provider && s.Type == EResourceType.Provider),
                    practiceDefaultSchedule,
                    practiceCustomSchedules);

                var providerTotalByMonth = this.BuildProviderMonthGoals(
                        options.RangeStart, options.RangeEnd, goalData.Where(t => t.Id == provider), scheduleData);

                // Walks month by month from RangeStart. After the first, partial month, each pass
                // covers a whole calendar month, so the days after RangeEnd in its month are
                // filled as well.
                for (var rangeStart = options.RangeStart; rangeStart <= options.RangeEnd;)
                {
                    decimal? goal = null;
                    var totalDays = 0;
                    if (providerTotalByMonth.TryGetValue(new Tuple<int, int>(rangeStart.Year, rangeStart.Month),
                        out var monthTotal))
                    {
                        goal = monthTotal.Item1;
                        totalDays = monthTotal.Item2;
                    }

                    foreach (var day in rangeStart.EachDayTo(rangeStart.MonthEnd()))
                    {
                        var totalHours = scheduleData.ContainsKey(day) ? scheduleData[day] : 0;
                        // The daily goal is the day's scheduled hours times the month goal,
                        // divided by the month's scheduled total. For example, 8 hours in a month
                        // of 160 with a goal of 10,000 gives 8 × 10,000 / 160 = 500. A missing
                        // goal or a zero total yields null, which also avoids dividing by zero.
                        result[provider].Add(day, totalDays == 0 || goal == null ? null : (totalHours * goal) / totalDays);
                    }

                    rangeStart = rangeStart.MonthEnd().AddDays(1);
                }
            }

            return result;
        }

        private Dictionary<string, Dictionary<DateTime, decimal>> CalculateDailyProductionData(PracticeGoalsAnalyzerOptions options, IEnumerable<IProduction> transactions)
        {
            var result = new Dictionary<string, Dictionary<DateTime, decimal>>();

            foreach (var providerGroup in transactions.GroupBy(t => t.Provider))
            {
                result.Add(providerGroup.Key, new Dictionary<DateTime, decimal>());
                // Every day in the range starts at zero, so days without transactions still report
                // production.
                for (var date = options.RangeStart; date <= options.RangeEnd; date = date.AddDays(1))
                {
                    result[providerGroup.Key].Add(date, 0);
                }

                // UseProcedureDate selects which date of each transaction counts. Sums for dates
                // outside the range are dropped by the key check below.
                var groupedByDate = providerGroup.GroupBy(w => w.GetDate(options.UseProcedureDate));
                foreach (var group in groupedByDate)
                {
                    if (result[providerGroup.Key].ContainsKey(group.Key))
                    {
                        result[providerGroup.Key][group.Key] = group.Sum(t => t.Amount);
                    }
                }
            }

            return result;
        }

        private Dictionary<Tuple<int, int>, (decimal?, int)> BuildProviderMonthGoals(
            DateTime rangeStart,
            DateTime rangeEnd,
            IEnumerable<Goals> providerTotal,
            IDictionary<DateTime, int> scheduleData)
        {
            // Months span from the first day of RangeStart's month to the end of RangeEnd's month,
            // so a partial first or last month still gets its full scheduled total.
            var startMonth = rangeStart.MonthStart();
            var endMonth = rangeEnd.MonthEnd();

            // build default object with total days (calendar) and null (empty goal)
            var filledProviderTotal = new Dictionary<Tuple<int, int>, (decimal?, int)>();
            while (startMonth <= endMonth)
            {
                var nextMonebaseStart = startMonth.AddMonths(1);
                var monthKey = new Tuple<int, int>(startMonth.Year, startMonth.Month);

                //sum day scheduling for month
                var totalDays = 0;
                // The monthly total is the sum of the schedule values over every day of the month,
                // with unscheduled days counting as zero.
                for (var date = startMonth; date != nextMonebaseStart; date = date.AddDays(1))
                {
                    totalDays += scheduleData.ContainsKey(date) ? scheduleData[date] : 0;
                }

                filledProviderTotal.Add(monthKey, (null, totalDays));
                startMonth = nextMonebaseStart;
            }

            // fill default object with goals
            providerTotal.ForEach(total =>
            {
                var monthKey = new Tuple<int, int>(total.Year, total.Month);
                var currentTotalDays = filledProviderTotal.ContainsKey(monthKey) ? filledProviderTotal[monthKey].Item2 : 0;
                // Goal rows overwrite the null placeholder but keep the scheduled total. A month
                // outside the range gets a total of zero, and if two rows share a month, the later
                // one wins.
                filledProviderTotal[monthKey] = (total.Goal, currentTotalDays);
            });

            return filledProviderTotal;
        }
    }
}
