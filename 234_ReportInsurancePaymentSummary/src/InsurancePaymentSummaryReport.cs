/*
 * Builds an insurance payment summary from the transactions loaded by an ad hoc query, which is
 * built from the report options. Transactions are grouped per carrier, and each group becomes one
 * InsuranceData row with days-to-pay, paid and billed amounts, payment counts and percent paid.
 * Rows under the optional paid-amount limit are dropped, and the rest are sorted.
 * BuildTotalSection then sums the rows and writes each row's share of the total paid, which
 * BuildChartData reads for its pie chart, so totals must be built before charts. ReportMain
 * exposes the report to the host, either collecting options through a filter view or regenerating
 * from serialized settings.
 */
using Rallato.Common.Helpers;
using Rallato.Common.Progress;
using Rallato.Common.Repository;
using Rallato.Common.Reports;
using Rallato.Common.Security;
using Ninject.Modules;
using Report.Common.Models;
using Report.Common.Models.Charts;
using Report.Common.ReportBase;
using Report.InsurancePaymentSummary.Data;
using Report.InsurancePaymentSummary.Models;
using Report.InsurancePaymentSummary.Properties;
using Report.InsurancePaymentSummary.Views;
using ReportData = Report.InsurancePaymentSummary.Models.ReportData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Report.InsurancePaymentSummary
{
    public class InsurancePaymentSummaryReport : IReport
    {
        #region Fields/Properties

        private readonly ReportOptionsData _options;
        private readonly IUnitOfWork _unitOfWork;
        private readonly ReportHeaderDirector _headerDirector;

        public string Title => Resources.Title;

        #endregion Fields/Properties

        #region Constructors

        public InsurancePaymentSummaryReport(ReportOptionsData options, IUnitOfWork unitOfWork, ReportHeaderDirector headerDirector)
        {
            _options = options;
            _unitOfWork = unitOfWork;
            _headerDirector = headerDirector;
        }

        #endregion Constructors

        #region Methods

        public object Generate()
        {
            var repository = _unitOfWork.GetRepository<Transaction>();
            // The query's filter text and its parameters both come from the same options, so the
            // two must be built together.
            var transactions = repository.LoadAdHoc(InsurancePaymentPersistent.BuildInsurancePaymentFilter(_options), InsurancePaymentPersistent.BuildInsurancePaymentParams(_options));

            var insurances = new List<InsuranceData>();
            // The group key pairs a display label ("Name/ Group") with the carrier Id, so
            // transactions split into separate groups if one Id appears with two different
            // name/group labels.
            transactions.GroupBy(q => new Tuple<string, int>(q.Claim.Carrier.Name + "/ " + q.Claim.Carrier.Group, q.Claim.Carrier.Id)).ForEach(carrierGroup =>
            {
                // Scans every loaded transaction for the first carrier with this Id, so the stored
                // name and group come from that carrier object rather than from the label.
                var carrier = transactions.Select(c => c.Claim.Carrier).FirstOrDefault(c => c.Id == carrierGroup.Key.Item2);
                var insurance = BuildInsuranceData(carrierGroup);

                insurance.DisplayName = carrierGroup.Key.Item1;
                insurance.CarrierName = carrier?.Name;
                insurance.CarrierGroup = carrier?.Group;

                // PaidAmount has already been sign-flipped in BuildInsuranceData, so the limit is
                // compared against the positive paid figure.
                if (!_options.IsInsuranceAmountLimitSet || insurance.PaidAmount >= _options.InsuranceAmountLimit)
                {
                    insurances.Add(insurance);
                }
            });

            // Sort() takes no comparer, so the order comes from InsuranceData's default
            // comparison.
            insurances.Sort();

            // Object initializers assign in written order, so Total runs before Charts; this
            // matters because BuildTotalSection sets PercentageTotalPaidValue, which the pie chart
            // reads.
            var reportData = new ReportData
            {
                Options = _options,
                Header = _headerDirector.Construct(new ReportHeaderBuilder()
                    .WithTitle((_options.UseDentalInsurancePlan ? "Dental " : "Medical ") + Title)
                    .WithSubTitle(Resources.SubTitleProcedureDateString)
                    .WithDateString("Payments for", _options.DateStart, _options.DateEnd)
                    .WithSelectedProviders(_options.SelectedProviders.Select(p => p.Id), true, false)
                    .WithSelectedBillingTypes(_options.SelectedBillingTypes.Select(b => b.Id))
                ),
                Insurances = insurances,
                IsAnyInsurances = insurances.Any(),
                Total = BuildTotalSection(insurances),
                Charts = BuildChartData(insurances),
                CustomScripts = Resources.EllipsizeCarrierLabel
            };

            return reportData;
        }

        public string GetTemplate() => Resources.Template;

        #endregion Methods

        #region Helpers

        /// <summary>
        /// Each group from GroupBy has at least one transaction, so dates and payments are never
        /// empty and the Min, Max and divisions below do not fail on empty input.
        /// </summary>
        private protected static InsuranceData BuildInsuranceData(IEnumerable<Transaction> carrier)
        {
            var insurance = new InsuranceData();
            var dates = new Dictionary<int, int>();
            var payments = new Dictionary<Tuple<EPreAuthStatus, string, DateTime, string, int>, byte>();
            carrier.ForEach(transaction =>
            {
                // For each claim only the smallest day difference is kept; for example, if claim 5
                // has transactions giving 12 and 8 days, dates[5] ends as 8.
                var datediff = (transaction.ProcedureDate - transaction.Claim.DateSent).Days;
                if (dates.ContainsKey(transaction.Claim.Id))
                {
                    var currentDays = dates[transaction.Claim.Id];
                    if (datediff < currentDays)
                    {
                        dates[transaction.Claim.Id] = datediff;
                    }
                }
                else
                {
                    dates.Add(transaction.Claim.Id, datediff);
                }

                // The dictionary is used as a set of distinct payments: transactions sharing
                // status, check, procedure date and claim collapse into one payment, and
                // Description only separates them for partial payments.
                var paymentKey = new Tuple<EPreAuthStatus, string, DateTime, string, int>(
                        transaction.AuthStatus,
                        transaction.Check,
                        transaction.ProcedureDate,
                        transaction.AuthStatus == EPreAuthStatus.PartialPayment ? transaction.Description : string.Empty,
                        transaction.Claim.Id
                    );

                if (!payments.ContainsKey(paymentKey))
                {
                    payments.Add(paymentKey, 1);
                }

                // Amounts are summed as stored and negated afterwards; for example, amounts of
                // -100 and -50 sum to -150 and become a paid amount of 150.
                insurance.PaidAmount += transaction.Amount;
            });

            insurance.MinDayToPay = dates.Values.Min();
            insurance.MinDayToPayDisplay = insurance.MinDayToPay.ToString("N0");
            insurance.MaxDayToPay = dates.Values.Max();
            insurance.MaxDayToPayDisplay = insurance.MaxDayToPay.ToString("N0");
            // TotalDaysToPay sums one value per claim, which lets the average below divide by the
            // claim count.
            insurance.TotalDaysToPay = dates.Values.Sum();

            insurance.PaidAmount *= -1;
            insurance.DisplayPaidAmount = insurance.PaidAmount.ToString("C");
            insurance.TotalOfPayments = payments.Count;

            // Each claim's figures are read from its first transaction only, so a claim's
            // TotalBilled and partial-paid flag are counted once however many transactions it has.
            var claims = carrier.GroupBy(c => c.Claim.Id);
            decimal totalBilled = 0;

            claims.ForEach(claim =>
            {
                var firstTransaction = claim.FirstOrDefault();
                if (firstTransaction?.Claim.PartiallyPaid == true)
                {
                    insurance.PartialPaid++;
                }

                totalBilled += firstTransaction?.Claim.TotalBilled ?? 0;
            });

            insurance.ClaimsPaid = claims.Count();
            // ClaimsPaid is at least 1 here, and the cast to double keeps the fraction; for
            // example, 25 days over 2 claims gives 12.5.
            insurance.AverageDayToPayValue = (double)insurance.TotalDaysToPay / insurance.ClaimsPaid;
            insurance.AverageDayToPay = insurance.AverageDayToPayValue.ToString("N");

            //billed amount
            insurance.BilledAmount = totalBilled;
            insurance.DisplayBilledAmount = totalBilled.ToString("C");

            // TotalOfPayments is at least 1 because every transaction adds or matches a payment
            // key.
            insurance.AveragePayment = (insurance.PaidAmount / insurance.TotalOfPayments).ToString("C");

            // The divisor is the billed amount when it is nonzero. With nothing billed it falls
            // back to the paid amount, giving 100%, or to 1 when both are zero, giving 0%.
            insurance.PercentagePaidValue = insurance.PaidAmount / (totalBilled == 0 ? insurance.PaidAmount == 0 ? 1 : insurance.PaidAmount : totalBilled);
            insurance.PercentagePaid = insurance.PercentagePaidValue.ToString("P");

            return insurance;
        }

        /// <summary>
        /// Counts and amounts are summed across carriers. Min and max days become plain averages of
        /// the per-carrier values, while average days to pay is weighted by claims: carrier A with
        /// 10 days over 2 claims and B with 30 days over 1 claim give 40 / 3 = 13.33.
        /// </summary>
        private protected InsuranceData BuildTotalSection(IEnumerable<InsuranceData> insurances)
        {
            var total = new InsuranceData();

            // The guard prevents division by a zero carrier count; with no rows, the returned
            // total keeps its default values.
            if (insurances.Any())
            {
                insurances.ForEach(insurance =>
                {
                    total.ClaimsPaid += insurance.ClaimsPaid;
                    total.PartialPaid += insurance.PartialPaid;
                    total.BilledAmount += insurance.BilledAmount;
                    total.MinDayToPay += insurance.MinDayToPay;
                    total.PaidAmount += insurance.PaidAmount;
                    total.MaxDayToPay += insurance.MaxDayToPay;
                    total.TotalOfPayments += insurance.TotalOfPayments;
                    total.TotalDaysToPay += insurance.TotalDaysToPay;
                });

                total.DisplayPaidAmount = total.PaidAmount.ToString("C");
                total.DisplayBilledAmount = total.BilledAmount.ToString("C");

                total.MinDayToPay /= insurances.Count();
                total.MinDayToPayDisplay = total.MinDayToPay.ToString("N");

                total.PercentagePaidValue = total.PaidAmount / (total.BilledAmount == 0 ? total.PaidAmount == 0 ? 1 : total.PaidAmount : total.BilledAmount);
                total.PercentagePaid = total.PercentagePaidValue.ToString("P");

                total.MaxDayToPay /= insurances.Count();
                total.MaxDayToPayDisplay = total.MaxDayToPay.ToString("N");

                total.AverageDayToPayValue = (double)total.TotalDaysToPay / total.ClaimsPaid;
                total.AverageDayToPay = total.AverageDayToPayValue.ToString("N");

                total.AveragePayment = (total.PaidAmount / total.TotalOfPayments).ToString("C");
            }

            // This mutates the caller's rows, giving each row its share of the total paid amount.
            // The share is 0 when the total is not positive, which avoids dividing by zero.
            insurances.ForEach(insurance =>
            {
                // ratio of amounts paid by insurance plan of the total paid amount
                insurance.PercentageTotalPaidValue = total.PaidAmount > 0 ? insurance.PaidAmount / total.PaidAmount : 0;
            });

            return total;
        }

        /// <summary>
        /// Returns an empty list when there are fewer than two carriers or charts are switched off.
        /// Otherwise it returns five charts, each showing at most ten carriers.
        /// </summary>
        private protected List<ChartData> BuildChartData(IEnumerable<InsuranceData> insurances)
        {
            var charts = new List<ChartData>();

            if (insurances.Count() < 2 || !_options.IsChartsIncluded)
            {
                return charts;
            }

            #region Top 10 Avg Days to Pay

            var top10AverageDaysToPay = insurances.OrderByDescending(i => i.AverageDayToPayValue).Take(10).ToList();
            charts.Add(ChartDataBuilder.Bar()
                .Build("Average Days to Pay (Highest)", "Days",
                    top10AverageDaysToPay.Select(i => new ChartLegendData(i.CarrierName + "\n" + i.CarrierGroup) { Value = i.AverageDayToPay }).ToList(),
                    top10AverageDaysToPay.Select(i => (object)i.AverageDayToPayValue).ToArray())
            );

            #endregion Top 10 Avg Days to Pay

            #region Bottom 10 Avg Days to Pay

            var bottom10AverageDaysToPay = insurances.OrderBy(i => i.AverageDayToPayValue).Take(10).ToList();
            charts.Add(ChartDataBuilder.Bar()
                .Build("Average Days to Pay (Lowest)", "Days",
                    bottom10AverageDaysToPay.Select(i => new ChartLegendData(i.CarrierName + "\n" + i.CarrierGroup) { Value = i.AverageDayToPay }).ToList(),
                    bottom10AverageDaysToPay.Select(i => (object)i.AverageDayToPayValue).ToArray())
            );

            #endregion Bottom 10 Avg Days to Pay

            #region % of Total Amt Paid

            var percentageOfTotalAmountPaidData = insurances.OrderByDescending(i => i.PercentageTotalPaidValue).Take(10).ToList();
            // The remainder after the top ten shares is rounded to two places; for example, if the
            // top ten sum to 0.874, Others is 0.13.
            var othersPercentage = Math.Round(1 - percentageOfTotalAmountPaidData.Sum(i => i.PercentageTotalPaidValue), 2);
            var percentageGroups = percentageOfTotalAmountPaidData.Select(i =>
                new ChartLegendData(i.DisplayName, i.PercentageTotalPaidValue.ToString("P"), (uint)percentageOfTotalAmountPaidData.IndexOf(i))
            ).ToList();
            // Others is added only when exactly ten carriers are shown, because Take(10) returning
            // fewer means every carrier is already in the chart. A placeholder row is appended so
            // the value list stays aligned with the legend.
            if (percentageOfTotalAmountPaidData.Count == 10 && othersPercentage > 0)
            {
                percentageGroups.Add(new ChartLegendData("Others", othersPercentage.ToString("P"), 10));
                percentageOfTotalAmountPaidData.Add(new InsuranceData { PercentageTotalPaidValue = othersPercentage });
            }

            charts.Add(ChartDataBuilder.Pie()
                .Build("Percentage of Total Amount Paid", percentageGroups, percentageOfTotalAmountPaidData.Select(i => i.PercentageTotalPaidValue))
            );

            #endregion % of Total Amt Paid

            #region % Paid by Insurance Plan

            var percentagePaidTop10 = insurances.OrderByDescending(i => i.PercentagePaidValue).Take(10).ToList();
            charts.Add(ChartDataBuilder.Bar()
                .Build("Percent Paid by Insurance Plan (Highest)", "Percent Paid",
                    percentagePaidTop10.Select(i => new ChartLegendData(i.CarrierName + "\n" + i.CarrierGroup) { Value = i.PercentagePaid }).ToList(),
                    percentagePaidTop10.Select(i => (object)i.PercentagePaidValue).ToArray())
            );

            // Ascending order on the same value gives the lowest ten; with ten or fewer carriers,
            // the highest and lowest charts show the same carriers in reverse order.
            var percentagePaidBottom10 = insurances.OrderBy(i => i.PercentagePaidValue).Take(10).ToList();
            charts.Add(ChartDataBuilder.Bar()
                .Build("Percent Paid by Insurance Plan (Lowest)", "Percent Paid",
                    percentagePaidBottom10.Select(i => new ChartLegendData(i.CarrierName + "\n" + i.CarrierGroup) { Value = i.PercentagePaid }).ToList(),
                    percentagePaidBottom10.Select(i => (object)i.PercentagePaidValue).ToArray())
            );

            #endregion % Paid by Insurance Plan

            return charts;
        }

        #endregion Helpers
    }

    /// <summary>
    /// Registers the report with the host through its base class, the report type given as the
    /// generic argument, metadata such as tags, category and permission, and the two settings
    /// methods below.
    /// </summary>
    public class ReportMain : BaseHTMLReportMain<InsurancePaymentSummaryReport>, IStandardReportTemplate, IRegisteredReportTemplate
    {
        #region Fields/Properties

        public object Glyph => null;

        private readonly List<string> _tags = new List<string>() { "claim", "paid", "rendering", "provider", "partial", "insurance", "payment", "analysis" };
        public IEnumerable<string> Tags => _tags;
        public string Category => "Management";

        public decimal Version => 1;

        public EPermission ESecurityPermission => EPermission.ReportsOpen;

        public override string Title => Resources.Title;

        public string GUID => "7B934D9F-B6B0-4D43-B277-1B4639935A1B";

        #endregion Fields/Properties

        #region Methods

        /// <summary>
        /// Generation is handed to the base class with the report's module, and this method always
        /// returns true.
        /// </summary>
        public bool GenerateReportFromSettings(byte[] generationSettings, out ERegisteredReportDataType eDataType, out object data)
        {
            (eDataType, data) = GenerateReportFromSettings<ReportOptionsData>(generationSettings, new InsurancePaymentSummaryReportModule());
            return true;
        }

        public bool GetReportSettings(out Rallato.Common.Reports.ReportData data)
        {
            // The filter view collects the options; a null result is treated as no settings and
            // returns false.
            var options = GetReportOptions<ReportOptionsData>(new InsurancePaymentSummaryFilterModule(), typeof(FilterView));
            data = default;

            if (options != null)
            {
                // The description uses the same Dental/Medical prefix that Generate puts in the
                // header title.
                data.Description = (options.UseDentalInsurancePlan ? "Dental " : "Medical ") + Title;
                data.Settings = SerializeOptions(options);
                return true;
            }

            return false;
        }

        #endregion Methods
    }
}
