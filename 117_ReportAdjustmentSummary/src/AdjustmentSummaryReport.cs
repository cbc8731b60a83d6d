/*
 * Builds the data object for the adjustment summary report. It loads adjustment transactions once,
 * over a range wide enough for both the selected period and the fiscal year-to-date, then filters
 * that list in memory into period and YTD sets. Each set is split into charges and credits. The
 * four resulting lists each run through a summary calculator, and the results feed the summary
 * sections, the grand totals and the optional charts. Generate must set the provider list and
 * production ids before the calculators are built, because both builder methods read those fields.
 */
using Brivino.Logging;
using Report.AdjustmentSummary.Models;
using Report.Common.Calculators;
using Report.Common.Models;
using Report.Common.ReportBase;
using Report.Common.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common;
using Rallato.Common.Helpers;
using Rallato.Common.Repository;

namespace Report.AdjustmentSummary
{
	public class AdjustmentSummaryReport : IReport
	{
		/// <summary>
		/// Selected options that drive the date range, the date basis, the provider and billing
		/// type selections, and which totals and charts are produced.
		/// </summary>
		private readonly ReportOptionsData _options;
		private readonly IUnitOfWork _unitOfWork;
		private readonly IOptionsProviderService _optionsService;
        private readonly IPracticeService _practiceService;
		private readonly ReportHeaderDirector _headerDirector;
		
        private readonly ILog           _log = Logging.MakeLogger(typeof(AdjustmentSummaryReport));
		/// <summary>
		/// Filled at the start of Generate and read by the calculator builders; null until Generate
		/// runs.
		/// </summary>
		private IEnumerable<Provider>   _providers;
		/// <summary>
		/// Adjustment production ids from the practice options, used to tell production adjustments
		/// from other adjustments; also set in Generate.
		/// </summary>
		private List<int>               _productionIds;
		
        /// <summary>
        /// MinValue marks the lazily cached fiscal year start as not yet computed.
        /// </summary>
        private DateTime                _fiscalYearStartDate = DateTime.MinValue;

		public AdjustmentSummaryReport(ReportOptionsData options, IUnitOfWork unitOfWork, IOptionsProviderService optionsProviderService, IPracticeService practiceService, ReportHeaderDirector headerDirector)
		{
			_options = options;
			_unitOfWork = unitOfWork;
			_optionsService = optionsProviderService;
			_practiceService = practiceService;
			_headerDirector = headerDirector;
		}

		public string Title => Properties.Resources.Title;
        protected DateTime FiscalYearStartDate
        {
            get
            {
                // Computed once per instance from the range start date and the practice fiscal
                // month. Later reads return the cached value without calling the practice service
                // again.
                if (_fiscalYearStartDate == DateTime.MinValue)
                {
                    _fiscalYearStartDate = _options.RangeStartDate.FiscalYearStart(_practiceService.GetFiscalMonth());
                }

                return _fiscalYearStartDate;
            }
        }
		public string GetTemplate() => Properties.Resources.Template;

		public object Generate()
		{
			_log.Info("Generating Report");
			// Providers and production ids must be loaded before the calculators below are built,
			// because both builders read these fields.
			_providers = _unitOfWork.GetRepository<Provider>().LoadAll();
			_productionIds = GetProductionsSettings();
			var allAdjustments = this.LoadTransactions();
            // Transactions were loaded over the widened range, so this narrows them to the
            // report's own range, using the same date basis as the YTD filter.
            var adjustments = allAdjustments.Where(a => this.SelectTransactionByDatePredicate(a, this._options.RangeStartDate, this._options.RangeEndDate)).ToList();
            // If the whole report range ends before the fiscal year start, YTD falls back to the
            // report range start; otherwise it runs from the fiscal year start to the range end.
            // Given a start not after the end, either choice lies inside the loaded range, so no
            // YTD row is missing from allAdjustments.
            var fiscalDateRangeStart = this._options.RangeEndDate < this.FiscalYearStartDate ? this._options.RangeStartDate : this.FiscalYearStartDate;
            
            // With YTD totals off, the YTD sets are empty, so their summaries and totals come out
            // empty instead of repeating the period figures.
            var ytdAdjustments = !this._options.AreYTDTotalsIncluded ? Enumerable.Empty<Transaction>() : allAdjustments.Where(a => this.SelectTransactionByDatePredicate(a, fiscalDateRangeStart, this._options.RangeEndDate)).ToList();

            // GetIsCharge puts every adjustment in exactly one of charges or credits, so the two
            // lists partition each set.
            var chargeAdjustments = adjustments.Where(GetIsCharge).ToList();
            var ytdChargeAdjustments = ytdAdjustments.Where(GetIsCharge).ToList();
			var creditAdjustments = adjustments.Where(a => !GetIsCharge(a)).ToList();
			var ytdCreditAdjustments = ytdAdjustments.Where(a => !GetIsCharge(a)).ToList();

			// Build calculators according to selected options
			var summaryCalculator = BuildSummarySectionCalculator();
			// The total calculator is built separately from the section calculator and is applied
			// to the same four lists to produce the section totals.
			var summaryTotalCalculator = BuildSummaryTotalCalculator();

			// Calculate summaries
			var charges = summaryCalculator.Summarize(chargeAdjustments).ToList();
			var ytdCharges = summaryCalculator.Summarize(ytdChargeAdjustments).ToList();
			var credits = summaryCalculator.Summarize(creditAdjustments).ToList();
			var ytdCredits = summaryCalculator.Summarize(ytdCreditAdjustments).ToList();

			// Build report data object
			var reportData = new ReportData
			{
				Options = _options,
				Header = BuildHeader(),
				SummarySections = new List<SummarySectionData>
				{
					new SummarySectionData("Charges", string.Format(Properties.Resources.EmptyLabelTemplate, "charge"), charges, ytdCharges, summaryTotalCalculator.Summarize(chargeAdjustments).ToList(), summaryTotalCalculator.Summarize(ytdChargeAdjustments).ToList()),
					new SummarySectionData("Credits", string.Format(Properties.Resources.EmptyLabelTemplate, "credit"), credits, ytdCredits, summaryTotalCalculator.Summarize(creditAdjustments).ToList(), summaryTotalCalculator.Summarize(ytdCreditAdjustments).ToList())
				},
				GrandTotals = BuildGrandTotals(chargeAdjustments, creditAdjustments)
			};

			// If there are no summary section, clear summary sections list in the report object
			if (reportData.SummarySections.All(s => !s.Summaries.Any()))
			{
				// The list is emptied only when every section has no summaries. If one section has
				// rows, both sections stay, and the empty one shows the label formatted from the
				// resource template.
				reportData.SummarySections.Clear();
			}

			// Create charts if they are included
			if (_options.AreChartsIncluded)
			{
				// Charts are built from the section summaries only, not from the totals.
				reportData.Charts = new ChartSection().BuildCharts(charges, ytdCharges, credits, ytdCredits);
			}

			return reportData;
		}

		private IEnumerable<Transaction> LoadTransactions()
		{
			// Loading from the widened start gives the later in-memory YTD filter all the rows it
			// needs.
			var (startDate, endDate) = this.GetAdjustmentsToLoadDateRange();
			return _unitOfWork.GetRepository<Transaction>().LoadAdHocByKey("AdjustmentsByProviderAndBillingTypeFilterKey", _options, startDate, endDate);
		}

		private List<int> GetProductionsSettings()
		{
			_log.Info("Getting Productions Settings");
			// The option holds a comma-separated list of ints, for example "3,7" gives [3, 7]. A
			// blank or whitespace value gives an empty list, and a non-numeric entry makes
			// int.Parse throw.
			var productions = _optionsService.GetOptionValue(OptionKey.AdjustmentProduction, string.Empty);
			return !string.IsNullOrWhiteSpace(productions)
				? productions.Split(',').Select(int.Parse).ToList()
				: new List<int>();
		}

		private HeaderData BuildHeader()
		{
			// The subtitle reflects which date basis filters the transactions.
			return _headerDirector.Construct(new ReportHeaderBuilder()
				.WithTitle(Title)
				.WithSubTitle(_options.UseProcedureDate ? Properties.Resources.SubTitleProcedureDateString : Properties.Resources.SubTitleEntryDateString)
				.WithDateString("Adjustments for", _options.RangeStartDate, _options.RangeEndDate)
				.WithSelectedProviders(_options.Providers, true, true)
				.WithSelectedBillingTypes(_options.BillingTypes));
		}

		private ReportGrandTotalsData BuildGrandTotals(IEnumerable<Transaction> chargeAdjustments, IEnumerable<Transaction> creditAdjustments)
		{
			_log.Info("Building Grand Totals");
			// Grand totals cover only the report range, never the YTD sets; the calculator here is
			// used only for its production test.
			var calculator = new AdjustmentsSummary<Transaction>(_productionIds);

			// Charges and credits are each split into production and other by the same test, so
			// production plus other equals the set's total.
			var productionCharges = chargeAdjustments.Where(c => calculator.CheckIfProductionAdjustment(c)).Sum(c => c.Amount);
			var otherCharges = chargeAdjustments.Where(c => !calculator.CheckIfProductionAdjustment(c)).Sum(c => c.Amount);
			var productionCredits = creditAdjustments.Where(c => calculator.CheckIfProductionAdjustment(c)).Sum(c => c.Amount);
			var otherCredits = creditAdjustments.Where(c => !calculator.CheckIfProductionAdjustment(c)).Sum(c => c.Amount);

			return new ReportGrandTotalsData(productionCharges, otherCharges, productionCredits, otherCredits);
		}

		private SummaryCalculatorBase<Transaction> BuildSummarySectionCalculator()
		{
			_log.Info("Building Section Calculator");
			var parent = new AdjustmentsSummary<Transaction>(_productionIds);

			if (_options.AreProviderTotalsIncluded)
			{
				parent.SubCalculator = new ProvidersSummary<Transaction>(_providers);
			}

			return parent;
		}

		private SummaryCalculatorBase<Transaction> BuildSummaryTotalCalculator()
		{
			// The provider list is passed only when provider totals are selected; otherwise the
			// parameterless constructor is used.
			return _options.AreProviderTotalsIncluded
				? new ProvidersTotalsSummary<Transaction>(_providers)
				: new ProvidersTotalsSummary<Transaction>();
		}

		private bool SelectTransactionByDatePredicate(ISummaryTransaction transaction, DateTime start, DateTime end)
		{
			// Both bounds are inclusive, and the date compared is the procedure date or the entry
			// date according to the option, matching the header subtitle.
			return _options.UseProcedureDate
				? transaction.ProcedureDate >= start && transaction.ProcedureDate <= end
				: transaction.EntryDate >= start && transaction.EntryDate <= end;
		}

		/// <summary>
		/// Returns the start and end date to use when loading the report data for just the start/end date range (when YTD total calculations are disabled),
		/// or both the start/end date range and the YTD total calculations (when enabled). If YTD total calculations are enabled and the report date range
		/// start date is later than the fiscal year start date, the start date will be the fiscal year start date.
		/// </summary>
		/// <returns>The Date range of adjustments to load.</returns>
		private (DateTime start, DateTime end) GetAdjustmentsToLoadDateRange()
		{
			// When YTD totals are on, this is the first read of FiscalYearStartDate during
			// Generate, so the practice fiscal month is fetched here.
			return this._options.AreYTDTotalsIncluded 
				? ((this._options.RangeStartDate < this.FiscalYearStartDate ? this._options.RangeStartDate : this.FiscalYearStartDate), this._options.RangeEndDate) 
				: (this._options.RangeStartDate, this._options.RangeEndDate);
		}

		private bool GetIsCharge(Transaction adjustment)
		{
            // True when the adjustment is flagged as a charge adjustment or as a finance or late
            // charge; every other adjustment is treated as a credit.
            return adjustment.IsChargeAdjustment || (!adjustment.IsChargeAdjustment && adjustment.IsFinanceOrLateCharge);
		}
	}
}
