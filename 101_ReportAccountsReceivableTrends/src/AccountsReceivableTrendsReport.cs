/*
 * Builds the accounts receivable trends report data. Generate loads all providers and the ledger
 * transactions for the selected providers, and has the aging service compute balances at each
 * month end in the report date range. BuildAgingsData totals those balances per date, and per
 * provider when the options ask for it. Averages, percentage shares and charts are then derived
 * from those totals. Generate fills _providers before the aging rows are built, because provider
 * display names are looked up from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Repository;
using Brivino.Logging;
using Report.AccountsReceivableTrends.Models;
using Report.Common.ReportBase;
using Report.Common.Services;

namespace Report.AccountsReceivableTrends
{
    public class AccountsReceivableTrendsReport : IReport
    {
        private readonly ReportOptionsData _options;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IAgingsCalculationService _agingsCalculationService;
        /// <summary>
        /// Assigned in Generate and read by GetProviderDisplayString, so it is empty until Generate
        /// runs.
        /// </summary>
        private IEnumerable<Common.Models.Provider> _providers;
        private readonly ReportHeaderDirector _headerDirector;
        private readonly ILog _log = Logging.MakeLogger(typeof(AccountsReceivableTrendsReport));

        public AccountsReceivableTrendsReport(ReportOptionsData options,
            IUnitOfWork unitOfWork,
            IAgingsCalculationService agingsCalculationService,
            ReportHeaderDirector headerDirector)
        {
            _options = options;
            _unitOfWork = unitOfWork;
            _agingsCalculationService = agingsCalculationService;
            _headerDirector = headerDirector;
        }

        public string Title => Properties.Resources.Title;

        public string GetTemplate() => Properties.Resources.Template;

        public object Generate()
        {
            _log.Info("Generating Report");
            _providers = _unitOfWork.GetRepository<Common.Models.Provider>().LoadAll();
            var transactions = _unitOfWork.GetRepository<Transaction>().LoadAdHocByKey("LedgerTransactionsQuery", new object[] { _options.Providers });

            var (startDate, endDate) = _options.GetReportDateRange();

            // Produces aging rows for each month end between the two dates; BuildAgingsData then
            // groups them by date.
            var agings = _agingsCalculationService.CalculateStandardForEachMonthEnd((startDate, endDate), (IEnumerable<IAgingSourceTransaction>)transactions, t => 0);

            var agingsData = BuildAgingsData(agings);

            var percentData = BuildPercentData(agingsData);

            return new ReportData
            {
                Header = _headerDirector.Construct(new ReportHeaderBuilder().WithTitle(Title).WithDateString("Ending with aged balances as of", endDate).WithSelectedProviders(_options.Providers)),
                Agings = agingsData,
                MonthlyAverage = BuildAveragesData(agingsData, _options.MonthsIncluded, Properties.Resources.MonthAverageLabel),
                ProviderAverage = _options.AreProviderBalancesIncluded && _options.Providers.Length > 1
                    ? BuildAveragesData(agingsData, _options.MonthsIncluded * _options.Providers.Length, Properties.Resources.ProviderAverageLabel)
                    : null,
                PercentAverage = percentData,
                Charts = new ChartsSection(_options).BuildCharts(agingsData, percentData),
            };
        }

        /// <summary>
        /// Gives each bucket's share of the grand total as a fraction, not a percentage: sums of
        /// 50, 30, 20 and 0 give 0.5, 0.3, 0.2 and 0.
        /// </summary>
        private PercentAgingsData BuildPercentData(IEnumerable<AgingsData> agingsData)
        {
            _log.Info("Build Percent Data");
            var sum0To30 = agingsData.Sum(a => a.Bucket0To30Value);
            var sum31To60 = agingsData.Sum(a => a.Bucket31To60Value);
            var sum61To90 = agingsData.Sum(a => a.Bucket61To90Value);
            // Despite its name, this holds only the summed over-90 bucket, which becomes the
            // fourth share.
            var total = agingsData.Sum(a => a.BucketOver90Value);
            var sum = sum0To30 + sum31To60 + sum61To90 + total;
            // A zero grand total would make the divisions below throw. If every bucket is zero,
            // each becomes 100 over a sum of 100, so every share comes out as 1.
            if (sum == 0)
            {
                sum = 100m;
                sum0To30 = sum0To30 == 0 ? sum : sum0To30;
                sum31To60 = sum31To60 == 0 ? sum : sum31To60;
                sum61To90 = sum61To90 == 0 ? sum : sum61To90;
                total = total == 0 ? sum : total;
            }

            return new PercentAgingsData(sum0To30 / sum, sum31To60 / sum, sum61To90 / sum, total / sum, Properties.Resources.PercentLabel);
        }

        /// <summary>
        /// count is the divisor for every bucket total; CalculateAverage returns 0 when it is zero
        /// rather than throwing.
        /// </summary>
        private AverageAgingsData BuildAveragesData(IEnumerable<AgingsData> agingsData, int count, string label)
        {
            _log.Info("Build Averages Data");
            var sum0To30 = CalculateAverage(agingsData.Sum(a => a.Bucket0To30Value), count);
            var sum31To60 = CalculateAverage(agingsData.Sum(a => a.Bucket31To60Value), count);
            var sum61To90 = CalculateAverage(agingsData.Sum(a => a.Bucket61To90Value), count);
            var total = CalculateAverage(agingsData.Sum(a => a.BucketOver90Value), count);

            return new AverageAgingsData(sum0To30, sum31To60, sum61To90, total, label);
        }

        private decimal CalculateAverage(decimal value, int count)
        {
            if (count != 0)
            {
                return value / count;
            }
            return 0;
        }

        /// <summary>
        /// Returns one row per distinct calendar day in the agings, in date order, with the four
        /// bucket totals summed across all providers for that day.
        /// </summary>
        private List<MonthAgingsData> BuildAgingsData(IEnumerable<Agings> agings)
        {
            _log.Info("Build Agings Data");
            var result = new List<MonthAgingsData>();
            // Time of day is ignored in the ordering because it sorts on the Date part; distinct
            // values still compare whole DateTime values.
            foreach (var agingDate in agings.Select(a => a.Date).Distinct().OrderBy(a => a.Date).ToList())
            {
                var monthAgings = agings.Where(a => a.Date == agingDate).ToList();
                var monthData = new MonthAgingsData(agingDate,
                    monthAgings.Sum(a => a[AgingBucket.From0To30]),
                    monthAgings.Sum(a => a[AgingBucket.From31To60]),
                    monthAgings.Sum(a => a[AgingBucket.From61To90]),
                    monthAgings.Sum(a => a[AgingBucket.From91To120]));

                // Provider rows are only built when more than one provider is selected and
                // provider balances are requested.
                if (_options.Providers.Count() > 1 && _options.AreProviderBalancesIncluded)
                {
                    var data = monthAgings.GroupBy(a => a.ProviderId)
                        .Select(g => new ProviderAgingsData(GetProviderDisplayString(g.Key),
                            g.Sum(a => a[AgingBucket.From0To30]),
                            g.Sum(a => a[AgingBucket.From31To60]),
                            g.Sum(a => a[AgingBucket.From61To90]),
                            g.Sum(a => a[AgingBucket.From91To120])))
                        .ToList();
                    // Selected providers with no aging rows in this month still get a row of
                    // zeros, so each month lists the same providers.
                    data.AddRange(_options.Providers.Where(p => !monthAgings.Select(a => a.ProviderId).Contains(p)).Select(p => new ProviderAgingsData(GetProviderDisplayString(p), 0m, 0m, 0m, 0m)));
                    // Rows whose provider was not found get a null name and are dropped here; the
                    // rest are sorted by display name.
                    monthData.Agings = data.Where(a => !string.IsNullOrWhiteSpace(a.Provider)).OrderBy(a => a.Provider).ToList();
                }

                result.Add(monthData);
            }

            return result;
        }

        /// <summary>
        /// Matches the id case-insensitively against the loaded providers and returns null when
        /// none matches.
        /// </summary>
        private string GetProviderDisplayString(string id) => _providers.FirstOrDefault(p => string.Equals(p.Id, id, StringComparison.OrdinalIgnoreCase))?.ToString(@"id<I>");

    }
}
