/*
 * Builds the payment summary report data. Generate loads providers and payment transactions for a
 * load range that may be widened. It splits the transactions into the selected range and, when
 * wanted, a year-to-date range, and summarizes both with calculators made by replaceable factory
 * delegates. It then packs the summaries, totals, header and charts into a ReportData. The fiscal
 * year start is computed lazily from the range start and the practice's fiscal month. _providers
 * must be loaded before the factories run, because the provider calculators are given that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Rallato.Common.Helpers;
using Rallato.Common.Repository;

using Report.Common.Calculators;
using Report.Common.Models;
using Report.Common.ReportBase;
using Report.Common.Services;
using Report.PaymentSummary.Data;
using Report.PaymentSummary.Models;
using Report.PaymentSummary.Properties;

namespace Report.PaymentSummary
{
    public class PaymentSummaryReport : IReport
    {
        private readonly ReportOptionsData _options;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IPracticeService _practiceService;
        private readonly ReportHeaderDirector _headerDirector;

        private IEnumerable<Provider> _providers = Enumerable.Empty<Provider>();
        /// <summary>
        /// MinValue marks the fiscal year start as not yet computed.
        /// </summary>
        private DateTime _fiscalYearStartDate = DateTime.MinValue;

        public PaymentSummaryReport(
            ReportOptionsData options,
            IUnitOfWork unitOfWork,
            IPracticeService practiceService,
            ReportHeaderDirector headerDirector)
        {
            _options = options;
            _unitOfWork = unitOfWork;
            _practiceService = practiceService;
            _headerDirector = headerDirector;

            // These defaults are public settable properties, so they can be swapped before
            // Generate is called.
            this.SummarySectionCalculator = this.BuildSummarySectionCalculator;
            this.SummaryTotalCalculator = this.BuildSummaryTotalCalculator;
        }

        public string Title => Resources.Title;

        protected DateTime FiscalYearStartDate
        {
            get
            {
                // The practice service is asked for the fiscal month on first read; later reads
                // return the cached date.
                if (_fiscalYearStartDate == DateTime.MinValue)
                {
                    _fiscalYearStartDate = _options.RangeStartDate.FiscalYearStart(_practiceService.GetFiscalMonth());
                }

                return _fiscalYearStartDate;
            }
        }

        public string GetTemplate()
        {
            return Resources.Template;
        }

        public object Generate()
        {
            // get providers
            _providers = _unitOfWork.GetRepository<Provider>().LoadAll();

            // load the data
            var (datesFrom, datesTo) = this.GetAdjustmentsToLoadDateRange();
            // When YTD totals are included, the loaded set can start before the selected range, so
            // it is filtered again below for each range.
            var paymentData = _unitOfWork.GetRepository<Transaction>().LoadAdHocByKey("PaymentsByProviderAndBillingTypeFilterKey", _options, datesFrom, datesTo);

            // purge transactions that don't fall within our needed range
            var transactionsInRange = paymentData.Where(
                    a => this.SelectTransactionByDatePredicate(a, _options.RangeStartDate, _options.RangeEndDate)).ToList();

            // select only the range needed for YTD if necessary
            var fiscalDateRangeStart = this._options.RangeEndDate < this.FiscalYearStartDate ? this._options.RangeStartDate : this.FiscalYearStartDate;
            // The YTD range starts at the fiscal year start unless the selected range ends before
            // that date; in that case it starts at the selected range start. With YTD excluded,
            // the set is empty, so the YTD summaries and totals come out empty.
            var transactionsYTD = _options.AreYTDTotalsIncluded ?
                paymentData.Where(a => this.SelectTransactionByDatePredicate(a, fiscalDateRangeStart, _options.RangeEndDate)).ToList() :
                Enumerable.Empty<Transaction>();

            // create calculators
            var calcSummarySections = this.SummarySectionCalculator();
            // The factories are invoked here, after _providers has been loaded.
            var calcSummaryTotalsSection = this.SummaryTotalCalculator();

            var summaries = calcSummarySections.Summarize(transactionsInRange).ToList();
            var summariesYTD = calcSummarySections.Summarize(transactionsYTD).ToList();

            // summarize totals
            var summaryTotals = calcSummaryTotalsSection.Summarize(transactionsInRange).ToList();
            var summaryTotalsYTD = calcSummaryTotalsSection.Summarize(transactionsYTD).ToList();

            // create result
            var result = new ReportData
            {
                Options = this._options,
                Header = _headerDirector.Construct(new ReportHeaderBuilder().WithTitle(this.Title).WithSubTitle(_options.UseProcedureDate ? Resources.SubTitleProcedureDateString : Resources.SubTitleEntryDateString).WithDateString("Payments for", _options.RangeStartDate, _options.RangeEndDate)
                    .WithSelectedProviders(_options.Providers, true, true).WithSelectedBillingTypes(_options.BillingTypes)),
                SummarySections = new List<SummarySectionData>
                {
                    new(summaries, summariesYTD, summaryTotals, summaryTotalsYTD),
                },
                Charts = new ChartSection(_options, summaries, summariesYTD).BuildCharts().ToList()
            };

            // When no section has any summary, the list is emptied, so the result carries no
            // sections at all.
            if (result.SummarySections.All(s => !s.Summaries.Any()))
            {
                result.SummarySections.Clear();
            }

            return result;
        }

        public Func<SummaryCalculatorBase<Transaction>> SummarySectionCalculator
        {
            get;
            set;
        }

        public Func<SummaryCalculatorBase<Transaction>> SummaryTotalCalculator
        {
            get;
            set;
        }

        private SummaryCalculatorBase<Transaction> BuildSummarySectionCalculator()
        {
            var result = new PaymentsSummary<Transaction>();
            if (_options.AreProviderTotalsIncluded)
            {
                // The provider breakdown is attached as a sub-calculator only when provider totals
                // are requested.
                result.SubCalculator = new ProvidersSummary<Transaction>(_providers);
            }

            return result;
        }

        private SummaryCalculatorBase<Transaction> BuildSummaryTotalCalculator()
        {
            if (_options.AreProviderTotalsIncluded)
            {
                return new ProvidersTotalsSummary<Transaction>(_providers);
            }
            else
            {
                return new ProvidersTotalsSummary<Transaction>();
            }
        }

        /// <summary>
        /// Both bounds are inclusive, and the same date field, procedure or entry, is used for both
        /// the selected range and the YTD range.
        /// </summary>
        private bool SelectTransactionByDatePredicate(ISummaryTransaction transaction, DateTime start, DateTime end)
        {
            if (_options.UseProcedureDate)
            {
                return ((transaction.ProcedureDate >= start) && (transaction.ProcedureDate <= end));
            }

            return ((transaction.EntryDate >= start) && (transaction.EntryDate <= end));
        }

        private (DateTime DateFrom, DateTime DateTo) GetAdjustmentsToLoadDateRange()
        {
            if (_options.AreYTDTotalsIncluded)
            {
                // The load starts at the earlier of the range start and the fiscal year start, so
                // one query covers both the selected range and the YTD range.
                var startDate = this._options.RangeStartDate < FiscalYearStartDate ? this._options.RangeStartDate : this.FiscalYearStartDate;

                return (startDate, this._options.RangeEndDate);
            }

            return (this._options.RangeStartDate, this._options.RangeEndDate);
        }
    }
}
