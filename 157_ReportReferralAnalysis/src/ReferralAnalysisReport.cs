/*
 * Builds the Referral Analysis report model from the report options. Generate first loads referral
 * rows through the unit of work, filtered by the options and any production adjustment ids. It
 * then groups those rows into one line per referral source, builds a grand total, and sorts the
 * lines by the chosen order. Finally it builds the header text and, when requested, two top-10 bar
 * charts. Patients and transactions are counted by distinct id, so rows that repeat either are not
 * counted twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces;
using Rallato.Common.Repository;
using Report.Common.Models.Charts;
using Report.Common.ReportBase;
using Report.ReferralAnalysis.Data;
using Report.ReferralAnalysis.Models;

namespace Report.ReferralAnalysis
{
    public class ReferralAnalysisReport : IReport
    {
        #region Fields
        private readonly ReportOptionsData _options;
        private readonly Rallato.Common.IOptionsProviderService _optionsService;
        private readonly IUnitOfWork _unitOfWork;
        #endregion

        #region Properties
        public string Title => "Referral Analysis";
        public string GetTemplate()
        {
            return Properties.Resources.Template;
        }
        #endregion

        #region Constructor
        public ReferralAnalysisReport(ReportOptionsData options, Rallato.Common.IOptionsProviderService optionsService, IUnitOfWork unitOfWork)
        {
            _options = options;
            _optionsService = optionsService;
            _unitOfWork = unitOfWork;
        }
        #endregion

        #region IReport members
        /// <summary>
        /// Charts are built from the already sorted referral lines, and the ellipsize script
        /// resource is added to the model's dependencies before it is returned.
        /// </summary>
        public object Generate()
        {
            var reportData = BuildReportData();
            reportData.Charts = BuildChartData(reportData.Referrals);
            reportData.JSDependencies.Add(Common.Properties.Resources.ellipsize);
            return reportData;
        }
        #endregion

        #region Private members

        private List<ChartData> BuildChartData(IEnumerable<ReferralData> reportReferrals)
        {
            var charts = new List<ChartData>();
            // Charts are produced only when requested and when there are at least two referral
            // sources; otherwise the list stays empty.
            if (_options.AreChartsIncluded && reportReferrals.Count() > 1)
            {
                // Picks the top 10 by referral count, with ties ordered naturally by name. The
                // title suffix is added only when more than 10 sources exist, so with 12 sources
                // the chart is titled "Total # of Referrals (Top 10 Referral Sources)".
                var topReferrals = reportReferrals.OrderByDescending(r => r.ReferralCount).ThenBy(r => r.DisplayName, new NaturalComparer()).Take(10).ToList();
                var isOthersProvided = reportReferrals.Count() > 10;
                var data = ChartDataBuilder.Bar()
                                .Build($"Total # of Referrals{(isOthersProvided ? " (Top 10 Referral Sources)" : string.Empty)}",
                                       "# of Referrals",
                                       topReferrals.Select(r => new ChartLegendData($"{r.DisplayNamePrefix}{r.DisplayName}")
                                       {
                                           Value = r.ReferralCount.ToString(),
                                       }),
                                       topReferrals.Select(r => (object)r.ReferralCount).ToArray());

                charts.Add(data);

                // The same top-10 selection is repeated, ranked by production amount, for the
                // second chart.
                topReferrals = reportReferrals.OrderByDescending(r => r.ReferralProductionValue).ThenBy(r => r.DisplayName, new NaturalComparer()).Take(10).ToList();
                data = ChartDataBuilder.Bar()
                                .Build($"Total Production{(isOthersProvided ? " (Top 10 Referral Sources)" : string.Empty)}",
                                       "Amount",
                                       topReferrals.Select(r => new ChartLegendData($"{r.DisplayNamePrefix}{r.DisplayName}")
                                       {
                                           Value = r.ReferralProductionDisplay,
                                       }),
                                       topReferrals.Select(r => (object)r.ReferralProductionValue).ToArray());

                charts.Add(data);
            }
            return charts;
        }
        private ReportData BuildReportData()
        {
            var adjustments = BuildAdjustmentsForSearch();
            var referralTransactions = _unitOfWork.GetRepository<Models.Referral>().Load(null, _options, adjustments);
            // Each transaction id is summed once, so a transaction appearing on several rows adds
            // its amount a single time to the grand total.
            var totalsAmount = referralTransactions.DistinctBy(t => t.Patient.Transaction.Id).Sum(r => r.Patient.Transaction.Amount);
            var total = BuildTotal(referralTransactions, totalsAmount);
            var referrals = BuildReferrals(referralTransactions, totalsAmount);
            referrals = Sort(referrals);

            return new ReportData
            {
                Options = _options,
                Referrals = referrals.ToList(),
                Total = total,
                IsSeparateReferrals = total.ReferralCount == referrals.Sum(r => r.ReferralCount),
                Header = BuildHeader(),
            };
        }
        private HeaderData BuildHeader()
        {
            var includes = _options.IsProductionAdjustmentIncluded ? "including adjustments assigned to production, " : string.Empty;
            // With adjustments included and procedure date chosen, this yields "including
            // adjustments assigned to production, by procedure date".
            var title = $"{includes}" + $"by {(_options.UseProcedureDate ? "procedure" : "entry")} date";

            return new HeaderData
            {
                Title = title,
                SubTitle = BuildSubTitle(),
                ReferralDate = BuildDateRange(_options.ReferralStartTime, _options.ReferralEndTime),
                TransactionDate = BuildDateRange(_options.TransactionStartTime, _options.TransactionEndTime),
            };
        }
        private string BuildDateRange(DateTime startTime, DateTime endTime)
        {
            // Equal start and end dates show as a single short date instead of a range.
            if (startTime == endTime)
            {
                return $"{startTime:d}";
            }
            return $"{startTime:d} - {endTime:d}";
        }
        /// <summary>
        /// Maps the three referral-type flags to a phrase. Non-person alone gives "referred by
        /// Dr/other, non-person". Person together with patient gives "referred by Dr/other, person
        /// and referred by patient". All three flags give "all referrals". No flags, or patient
        /// alone, gives "referred by patient".
        /// </summary>
        private string BuildSubTitle()
        {
            if (_options.IsByReferralPatientIncluded && _options.IsByReferralNonPersonIncluded && _options.IsByReferralPersonIncluded)
            {
                return "all referrals";
            }
            if (_options.IsByReferralNonPersonIncluded || _options.IsByReferralPersonIncluded)
            {
                var byRerral = $"referred by Dr/other, {(_options.IsByReferralNonPersonIncluded ? "non-" : string.Empty)}person";
                if (_options.IsByReferralPatientIncluded)
                {
                    return $"{byRerral} and referred by patient";
                }
                else if (_options.IsByReferralNonPersonIncluded && _options.IsByReferralPersonIncluded)
                {
                    return "referred by Dr/other";
                }
                else
                {
                    return byRerral;
                }
            }
            return $"referred by patient";
        }

        /// <summary>
        /// Name order is natural and ascending; count and production orders are descending, with
        /// natural name order breaking ties. Any other sort value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private protected IOrderedEnumerable<ReferralData> Sort(IEnumerable<ReferralData> referrals)
        {
            switch (_options.SortOrder)
            {
                case ReferralSort.Name:
                    return referrals.OrderBy(r => r.DisplayName, new NaturalComparer());
                case ReferralSort.Number:
                    return referrals.OrderByDescending(r => r.ReferralCount).ThenBy(r => r.DisplayName, new NaturalComparer());
                case ReferralSort.Production:
                    return referrals.OrderByDescending(r => r.ReferralProductionValue).ThenBy(r => r.DisplayName, new NaturalComparer());
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        private protected ReferralData BuildTotal(IEnumerable<Models.Referral> referralTransactions, decimal totalsAmount)
        {
            // The total counts distinct patients across all rows.
            var totalCount = referralTransactions.GroupBy(t => t.Patient.Id).Count();
            // An empty result is counted as 1 so that the average divides safely; with no rows,
            // the average equals the total amount.
            totalCount = totalCount == 0 ? 1 : totalCount;
            return new ReferralData
            {
                ReferralCount = totalCount,
                ReferralProductionValue = totalsAmount,
                ReferralProductionDisplay = $"{totalsAmount:C}",
                AverageProductionDisplay = $"{totalsAmount / totalCount:C}",
            };
        }
        /// <summary>
        /// Groups rows by referral source id and takes the name and archived flag from the first
        /// row of each group. Archived sources get the "&lt;A&gt;" prefix. For example, a source
        /// with 3 rows covering 2 patients and distinct transactions of 100 and 50 totals 150 and
        /// averages 75. Against a grand total of 600, it shows 0.25 formatted as a percent.
        /// </summary>
        private protected IEnumerable<ReferralData> BuildReferrals(IEnumerable<Models.Referral> referralTransactions, decimal totalsAmount)
        {
            var data = new List<ReferralData>();
            referralTransactions.GroupBy(r => r.Id)
                    .ForEach(referral =>
            {
                var firstInGroup = referral.First();
                var countOfPatients = referral.GroupBy(r => r.Patient.Id).Count();
                var totals = referral.DistinctBy(r => r.Patient.Transaction.Id).Sum(r => r.Patient.Transaction.Amount);

                var referralData = new ReferralData
                {
                    DisplayNamePrefix = firstInGroup.IsArchived ? @"<A>" : string.Empty,
                    DisplayName = firstInGroup.ToString(),
                    ReferralCount = countOfPatients,
                    ReferralProductionDisplay = $"{totals:C}",
                    ReferralProductionValue = totals,
                    AverageProductionDisplay = $"{totals / countOfPatients:C}",
                    ProductionPercentageDisplay = totalsAmount == decimal.Zero ? $"{1:P}" : $"{totals / totalsAmount:P}",
                };
                data.Add(referralData);
            });

            return data;
        }
        /// <summary>
        /// When production adjustments are included, reads the adjustment option as a
        /// comma-separated list of integer ids. An empty or blank value yields no ids, and a
        /// non-numeric entry makes int.Parse throw.
        /// </summary>
        private IEnumerable<int> BuildAdjustmentsForSearch()
        {
            if (_options.IsProductionAdjustmentIncluded)
            {
                var adjustments = _optionsService.GetOptionValue(Rallato.Common.OptionKey.AdjustmentProduction, string.Empty);
                if (string.IsNullOrWhiteSpace(adjustments))
                {
                    return new List<int>();
                }
                else
                {
                    return adjustments.Split(',').Select(int.Parse).ToList();
                }
            }
            return new List<int>();
        }
        #endregion
    }
}
