/*
 * Date selection for the completed-procedures filter that adds a fiscal year-to-date range. The
 * fiscal month is read once from the practice service. UpdateYtd derives the YTD start and end
 * from the chosen range. The previous-year presets are computed from that same fiscal month.
 */
using Report.Common.Services;
using Report.Common.ValidationRules;
using Report.Common.ViewModels;
using System;
using System.Linq;
using System.Windows.Controls;
using Rallato.Common.Helpers;

namespace Report.ProcedureSummary.ViewModels
{
    public class CompletedProceduresDateSelectionViewModel : SelectPaymentsDateViewModel
    {
        #region Theme Properties
        private DateTime? _rangeStartYTDDate;

        [ThemeProperty]
        public DateTime? RangeStartYTDDate
        {
            get => this._rangeStartYTDDate;
            set => this.SetValue(ref this._rangeStartYTDDate, value);
        }

        private DateTime? _rangeEndYTDDate;

        [ThemeProperty]
        public DateTime? RangeEndYTDDate
        {
            get => this._rangeEndYTDDate;
            set => this.SetValue(ref this._rangeEndYTDDate, value);
        }
        #endregion
        private readonly short _fiscalMonth;

        public CompletedProceduresDateSelectionViewModel(IFilterThemeService<ISelectPaymentsDateAwareTheme> themeService, IPracticeService practiceService)
            : base(themeService)
        {
            // Every DateFutureValidationRule among the inherited rules gets this report's message.
            this.ValidationRules.SelectMany(r => r.Value).OfType<DateFutureValidationRule>().ForEach(r => r.ErrorMessage = Properties.Resources.DateFutureValidationMessage);
            this._fiscalMonth = practiceService.GetFiscalMonth();
        }

        public void UpdateYtd()
        {
            // Cleared first, so any range that yields no YTD leaves both values null.
            this.RangeStartYTDDate = this.RangeEndYTDDate = null;
            if (this.RangeStartDate == null || this.RangeEndDate == null)
                return;

            // Manual mode uses the typed dates, otherwise the preset's dates. Either way, both
            // typed dates must be non-null to get here.
            var start = this.UseManualRange ? this.RangeStartDate.Value : this.SelectedDateStart;
            var end = this.UseManualRange ? this.RangeEndDate.Value : this.SelectedDateEnd;

            if (start.Year == end.Year)
            {
                // Take fiscal month 7 as an example. Months 9 to 11 start the YTD on the 1st of
                // month 7 of that year. Months 2 to 4 start it on month 7 of the prior year.
                // Months 5 to 8 cross the fiscal start and get no YTD.
                if (start.Month >= this._fiscalMonth || end.Month < this._fiscalMonth)
                {
                    this.RangeStartYTDDate = new DateTime(start.Year - (start.Month >= this._fiscalMonth ? 0 : 1), this._fiscalMonth, 1);
                    this.RangeEndYTDDate = end;
                }
            }
            else if ((end.Year - start.Year == 1) && end.Month < this._fiscalMonth && start.Month >= this._fiscalMonth)
            {
                this.RangeStartYTDDate = new DateTime(start.Year, this._fiscalMonth, 1);
                this.RangeEndYTDDate = end;
            }
        }

        public override DateTime GetEndPreviousYear(DateTime today)
        {
            return today.PrevFiscalYearEnd(this._fiscalMonth);
        }

        public override DateTime GetStartPreviousYear(DateTime today)
        {
            return today.PrevFiscalYearStart(this._fiscalMonth);
        }
    }
}
