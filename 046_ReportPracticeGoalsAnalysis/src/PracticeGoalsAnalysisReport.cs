/*
 * Builds a report that compares goal values with production amounts for each provider and for all
 * providers combined, split into day, week, month and year sections chosen in the options.
 * Generate first fixes the section list, then widens the requested range so partial weeks, months
 * and years at either edge load whole. It loads transactions and schedules for that range and
 * hands them to the analyzer service, which returns per-date goal and amount figures keyed by
 * provider. Those figures become sections with totals and averages, and a bar chart is drawn from
 * the day sections before they are dropped when the user did not ask for them. The section list is
 * shared state set by Generate and read while sections are built, so Generate is the entry point.
 */
using Rallato.Common;
using Rallato.Common.Helpers;
using Rallato.Common.Repository;
using Report.Common.Helpers;
using Report.Common.Models;
using Report.Common.Models.Charts;
using Report.Common.ReportBase;
using Report.Common.Services;
using Report.PracticeGoalsAnalysis.Models;
using Report.PracticeGoalsAnalysis.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Report.PracticeGoalsAnalysis
{
    public class PracticeGoalsAnalysisReport : IReport {
        private readonly ReportOptionsData _options;
        private readonly IOptionsProviderService _optionsService;
        private readonly IPracticeGoalsAnalyzerService _practiceGoalsAnalyzerService;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Set at the start of each Generate call and read by BuildReportSections. It always begins
        /// with Day, so Day sits at index 0 in every provider's section list, which Generate relies
        /// on when it removes that section by position.
        /// </summary>
        private IReadOnlyList<ReportSection> _analysisToInclude;
        private readonly ReportHeaderDirector _headerDirector;

        public PracticeGoalsAnalysisReport(ReportOptionsData options, IOptionsProviderService optionsService, IPracticeGoalsAnalyzerService practiceGoalsAnalyzerService, IUnitOfWork unitOfWork,
            ReportHeaderDirector headerDirector) {
            _options = options;
            _optionsService = optionsService;
            _practiceGoalsAnalyzerService = practiceGoalsAnalyzerService;
            _unitOfWork = unitOfWork;
            _headerDirector = headerDirector;
        }

        /// <summary>
        /// The title also becomes the header title in Generate.
        /// </summary>
        public string Title => Resources.Title;
        public string GetTemplate() {
            return Resources.Template;
        }

        /// <summary>
        /// Each member's name becomes the SectionData name through ToString, and BuildChartData
        /// finds the day section by that name, so renaming a member changes what the chart code
        /// looks up.
        /// </summary>
        private enum ReportSection {
            Day,
            Week,
            Month,
            Year
        }

        public object Generate() {
            // Must run before BuildReportData, because the section builder reads this list to
            // decide which sections each provider gets.
            _analysisToInclude = new List<ReportSection>(InitReportSections());
            var data = BuildReportData();
            // Charts are built from day section totals, so this runs before the day section may be
            // removed below; in the other order the chart lookups would find no Day section.
            var charts = BuildChartData(data);
            if (!_options.IsAnalysisByDayIncluded && _analysisToInclude.Count != 1) {
                // _analysisToInclude.Count != 1 prevents removal of the only section in the report which has to be Day section because user did not choose any other analysis options
                data.ForEach(d => {
                    // Day is always the first section added by InitReportSections, so index 0
                    // removes it; with Day off and Month on, each provider keeps only the Month
                    // section.
                    d.Sections.RemoveAt(0);
                });
            }

            // The adjustments subtitle, when present, is joined straight onto the front of the
            // date type subtitle to form one string. The header's date string shows the user's own
            // range, not the widened search range.
            var subTitle = _options.IsProductionAdjustmentsIncluded ? Resources.SubTitleIncludedProductionAdjustmentsString : string.Empty;
            var dateTypeSubtitle = _options.UseProcedureDate ? Resources.SubTitleProcedureDateString : Resources.SubTitleEntryDateString;
            return new ReportData {
                Options = _options,
                PracticeGoalData = data,
                Header = _headerDirector.Construct(
                    new ReportHeaderBuilder()
                        .WithTitle(Title)
                        .WithSubTitle(subTitle + dateTypeSubtitle)
                        .WithDateString("Production for", _options.RangeStart, _options.RangeEnd)
                        .WithSelectedProviders(_options.SelectedProviders, true, true)),
                Charts = charts
            };
        }

        private IEnumerable<ReportSection> InitReportSections() {
            // Day is always added, even when the day analysis is off, because the chart needs day
            // totals; Generate removes it later when it is not wanted.
            var sectionList = new List<ReportSection> { ReportSection.Day };
            if (_options.IsAnalysisByWeekIncluded) {
                sectionList.Add(ReportSection.Week);
            }

            if (_options.IsAnalysisByMonthIncluded) {
                sectionList.Add(ReportSection.Month);
            }

            if (_options.IsAnalysisByYearIncluded) {
                sectionList.Add(ReportSection.Year);
            }
            return sectionList;
        }

        /// <summary>
        /// Works on a clone so the widened range and the adjustments list leave _options untouched,
        /// since later steps still need the user's exact range.
        /// </summary>
        private ReportOptionsData BuildOptionsForSearch() {
            var options = _options.Clone();
            if (_options.IsProductionAdjustmentsIncluded) {
                // The option holds comma separated integer codes. A blank value gives an empty
                // list, "3,7" gives codes 3 and 7, and any non-numeric piece makes int.Parse
                // throw.
                var adjustmentsString = _optionsService.GetOptionValue(OptionKey.AdjustmentProduction);
                options.Adjustments = string.IsNullOrWhiteSpace(adjustmentsString)
                    ? new List<int>()
                    : adjustmentsString.Split(',').Select(int.Parse).ToList();
            }

            // Both bounds are computed from _options, not from the clone, so setting RangeEnd
            // first does not affect the start calculation.
            options.RangeEnd = GetMaxSearchDate();
            options.RangeStart = GetMinSearchDate();

            return options;
        }

        /// <summary>
        /// Returns the earliest of the range start and the start of its week, month or year for
        /// each selected analysis, so the first period is loaded whole.
        /// </summary>
        private DateTime GetMinSearchDate() {
            var rangeStart = _options.RangeStart;
            var minDates = new List<DateTime> { rangeStart };
            if (_options.IsAnalysisByWeekIncluded) {
                // DayOfWeek counts from Sunday as 0, so a Wednesday start (3) moves back three
                // days to the Sunday before it, and a Sunday start stays put.
                minDates.Add(rangeStart.AddDays(-1 * (int)rangeStart.DayOfWeek));
            }

            if (_options.IsAnalysisByMonthIncluded) {
                minDates.Add(new DateTime(rangeStart.Year, rangeStart.Month, 1));
            }

            if (_options.IsAnalysisByYearIncluded) {
                minDates.Add(new DateTime(rangeStart.Year, 1, 1));
            }

            return minDates.Min();
        }

        /// <summary>
        /// Mirrors GetMinSearchDate but takes the latest candidate end, so the last week, month or
        /// year is loaded through its final day.
        /// </summary>
        private DateTime GetMaxSearchDate() {
            var rangeEnd = _options.RangeEnd;
            var minDates = new List<DateTime> { rangeEnd };
            if (_options.IsAnalysisByWeekIncluded) {
                minDates.Add(rangeEnd.WeekEnd());
            }

            if (_options.IsAnalysisByMonthIncluded) {
                // The first of the end month plus one month minus one day gives the month's last
                // day, for example the 30th in a 30-day month.
                minDates.Add(new DateTime(rangeEnd.Year, rangeEnd.Month, 1).AddMonths(1).AddDays(-1));
            }

            if (_options.IsAnalysisByYearIncluded) {
                // The same approach for the year: one year after the first of January, minus a
                // day, is the last day of December.
                minDates.Add(new DateTime(rangeEnd.Year, 1, 1).AddYears(1).AddDays(-1));
            }

            return minDates.Max();
        }

        private List<PracticeGoalData> BuildReportData() {
            var transactionRepo = _unitOfWork.GetRepository<Transaction>();
            var scheduleRepo = _unitOfWork.GetRepository<WeekSchedule>();
            var options = BuildOptionsForSearch();

            // Both loads receive the widened clone, so the analyzer sees every day of the outer
            // periods and not just the user's range.
            var transactions = transactionRepo.LoadAdHocByKey("ProviderTransactionsFilterKey", options);
            var schedules = scheduleRepo.LoadAdHocByKey("ProviderSchedulesFilterKey", options).ToList();

            // The analyzer gets the widened bounds too, so it returns figures for dates outside
            // the user's range that the week, month and year sections need.
            var analyzerOptions = new PracticeGoalsAnalyzerOptions(options.SelectedProviders, options.RangeStart, options.RangeEnd, options.UseProcedureDate);
            var goalsData = _practiceGoalsAnalyzerService.AnalyzePracticeGoals(analyzerOptions, transactions, schedules);
            // Providers whose figures are zero on every date are left out of the per-provider
            // rows, and the rest are ordered by key with NaturalComparer.
            var unpackedPerPracticeGoalsData = goalsData.Where(g => g.Value.Any(p => !p.Value.IsZero)).OrderBy(p => p.Key, new NaturalComparer()).ToList();
            // Puts a combined row first whose per-date values are sums across every provider the
            // analyzer returned, including those dropped above. For example, goal 100 and amount
            // 80 for one provider plus goal 50 and amount 70 for another on the same date give
            // goal 150 and amount 150 for that date.
            unpackedPerPracticeGoalsData.Insert(0, new KeyValuePair<string, Dictionary<DateTime, GoalVarianceAmount>>("All Providers", goalsData.SelectMany(g => g.Value).GroupBy(g => g.Key).Select(g => new KeyValuePair<DateTime, GoalVarianceAmount> (g.Key, new GoalVarianceAmount(g.Sum(d => d.Value.GoalValue), g.Sum(d => d.Value.AmountValue)))).ToDictionary(g => g.Key, g => g.Value)));
            return BuildReportSections(unpackedPerPracticeGoalsData);
        }

        private List<PracticeGoalData> BuildReportSections(IEnumerable<KeyValuePair<string, Dictionary<DateTime, GoalVarianceAmount>>> goalsData) {
            // A key that matches a provider id, ignoring case, is shown as that provider's
            // ToString("id<I>") text. Any other key, such as the combined "All Providers" row, is
            // shown unchanged.
            var allProviders = _unitOfWork.GetRepository<Provider>().LoadAll();
            var productionData = goalsData.Select(goalData => new PracticeGoalData {
                                                                        Provider = allProviders.FirstOrDefault(p => p.Id.Equals(goalData.Key, StringComparison.OrdinalIgnoreCase))?.ToString("id<I>") ??  goalData.Key,
                                                                        Sections = _analysisToInclude.Select(sectionName => {
                                                                                // Sections follow the order of _analysisToInclude,
                                                                                // so Day is always built first.
                                                                                var section = new SectionData(sectionName.ToString());
                                                                                switch(sectionName) {
                                                                                    case ReportSection.Day:
                                                                                        // Day rows use the user's exact range rather than
                                                                                        // the widened one and keep one row per non-zero
                                                                                        // date, in date order.
                                                                                        section.Productions = goalData.Value
                                                                                                          .Where(g => _options.RangeStart <= g.Key && _options.RangeEnd >= g.Key && !g.Value.IsZero)
                                                                                                          .OrderBy(g => g.Key).Select(g => new ProductionData(g.Key, g.Value.GoalValue, g.Value.AmountValue)).ToList();
                                                                                        break;
                                                                                    case ReportSection.Week:
                                                                                        // Week rows take dates from the week holding the
                                                                                        // range start through the week holding the range
                                                                                        // end. They are grouped by week start and labelled
                                                                                        // with the week's first and last dates, so a week's
                                                                                        // sums include days outside the user's range.
                                                                                        section.Productions = goalData.Value
                                                                                                          .Where(g => _options.RangeStart.WeekStart() <= g.Key && _options.RangeEnd.WeekEnd() >= g.Key && !g.Value.IsZero)
                                                                                                          .GroupBy(g => g.Key.WeekStart())
                                                                                                          .OrderBy(g => g.Key)
                                                                                                          .Select(g => new ProductionData($"{g.Key.WeekStart():d} - {g.Key.WeekEnd():d}", 
                                                                                                                                          g.Sum(d => d.Value.GoalValue),
                                                                                                                                          g.Sum(d => d.Value.AmountValue)))
                                                                                                          .ToList();
                                                                                        break;
                                                                                    case ReportSection.Month:
                                                                                        // Bounds are the first day of the start and end
                                                                                        // months, compared with each group's first day, so a
                                                                                        // partial month at either edge counts whole. Dates
                                                                                        // where both goal and amount are zero are dropped
                                                                                        // before grouping.
                                                                                        var startMonth = new DateTime(_options.RangeStart.Year, _options.RangeStart.Month, 1);
                                                                                        var endMonth = new DateTime(_options.RangeEnd.Year, _options.RangeEnd.Month, 1);
                                                                                        section.Productions = goalData.Value.Where(g => g.Value.GoalValue != 0 || g.Value.AmountValue != 0)
                                                                                                            .GroupBy(g => new DateTime(g.Key.Year, g.Key.Month, 1))
                                                                                                            .Where(g => g.Key >= startMonth && g.Key <= endMonth)
                                                                                                            .OrderBy(g => g.Key)
                                                                                                            .Select(g => new ProductionData(g.Key.ToString("MMMM yyyy"), 
                                                                                                                                            g.Sum(d => d.Value.GoalValue),
                                                                                                                                            g.Sum(d => d.Value.AmountValue)))
                                                                                                            .ToList();
                                                                                        break;
                                                                                    case ReportSection.Year:
                                                                                        var startYear = new DateTime(_options.RangeStart.Year, 1, 1);
                                                                                        var endYear = new DateTime(_options.RangeEnd.Year, 1, 1);
                                                                                        // Years are filtered after summing, so a year is
                                                                                        // dropped only when both its summed goal and amount
                                                                                        // are zero; unlike the other sections, this one
                                                                                        // applies no OrderBy.
                                                                                        section.Productions = goalData.Value.GroupBy(g => new DateTime(g.Key.Year, 1, 1))
                                                                                                            .Where(g => g.Key >= startYear && g.Key <= endYear)
                                                                                                            .Select(g => new ProductionData(g.Key.ToString("yyyy"), 
                                                                                                                                            g.Sum(d => d.Value.GoalValue),
                                                                                                                                            g.Sum(d => d.Value.AmountValue)))
                                                                                                            .Where(g => g.GoalValue != 0 || g.AmountValue != 0)
                                                                                                            .ToList();
                                                                                        break;
                                                                                    default:
                                                                                        // Reached only if a member is added to ReportSection
                                                                                        // without a matching case here.
                                                                                        throw new InvalidOperationException($"Unsupported Section \"{sectionName}\"");
                                                                                }

                                                                                // Total and average come from the rows kept above,
                                                                                // so they cover only the periods shown.
                                                                                section.Total = BuildSubTotal(section.Productions);
                                                                                section.Average = BuildSubAverage(section.Total, section.Productions.Count);
                                                                                return section;
                                                                            }).ToList()
                                                                    })
                                                                    .ToList();
            return productionData;

        }

        /// <summary>
        /// Divides by the number of rows, not by calendar periods: a total goal of 900 over three
        /// rows gives 300. With no rows the count becomes 1, which avoids a decimal division by
        /// zero and yields zeros from the empty total.
        /// </summary>
        private ProductionData BuildSubAverage(GoalVarianceAmount subTotal, int count) {
            var c = count == 0 ? 1 : count;
            return new ProductionData("Average:", subTotal.GoalValue / c, subTotal.AmountValue / c);
        }

        private ProductionData BuildSubTotal(IEnumerable<ProductionData> productionData) {
            // Sums the already filtered rows, and an empty list gives zero for both values.
            return new ProductionData("Total:", productionData.Sum(d => d.GoalValue), productionData.Sum(d => d.AmountValue));
        }

        private List<ChartData> BuildChartData(IEnumerable<PracticeGoalData> data) {
            var daySection = ReportSection.Day.ToString();
            var charts = new List<ChartData>();
            // The combined row is skipped by its display name, and providers with no day rows are
            // left out. First throws if a provider lacks a Day section, which is why Generate
            // calls this before removing it.
            var rangeData = data.Where(t => t.Provider != "All Providers" &&
                                            t.Sections.First(s => s.Name == daySection).Productions.Any())
                                .ToList();
            // Takes the ten providers with the highest day production totals, then reorders them
            // by name, so the bars appear in name order rather than rank order.
            var topRangeData = rangeData.OrderByDescending(i => i.Sections.First(s => s.Name == daySection).Total.AmountValue).Take(10)
                                    .OrderBy(i => i.Provider, new NaturalComparer())
                                    .ToList();
            // When no provider qualifies, no chart is produced and an empty list is returned.
            if (topRangeData.Count == 0) {
                return charts;
            }
            // The suffix appears only when more than ten providers qualified and some were cut.
            var chartTitle = "Goal vs Production Comparison" + (rangeData.Count() > 10 ? " (Top 10)" : string.Empty);
            // Two series follow the same provider order as the legend: goal totals first, then
            // production totals.
            var chart = ChartDataBuilder.Bar()
                .Build(chartTitle, "Amount", topRangeData.Select(i => new ChartLegendData(i.Provider)).ToList(),
                    new List<IEnumerable<decimal>> {
                        topRangeData.Select(i => i.Sections.First(s => s.Name == daySection).Total.GoalValue),
                        topRangeData.Select(i => i.Sections.First(s => s.Name == daySection).Total.AmountValue),
                    });
            // Indexes 0 and 1 match the order of the two series passed to Build.
            chart.Colors = new List<ChartLegendData> { new ChartLegendData("Goal", 0), new ChartLegendData("Production", 1) };
            charts.Add(chart);

            return charts;
        }
    }
}
