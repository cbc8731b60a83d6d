/*
 * Include options for the report. Four theme-backed switches cover procedure code totals, charts,
 * provider totals and YTD totals. FilterViewModel copies the YTD start and end in from the date
 * selection. ApplyTheme runs in the constructor, after the base constructor has received the theme
 * service.
 */
using Report.Common.Services.NonGeneric;
using Report.Common.ViewModels.NonGeneric;
using System;
using Report.Common.Services;

namespace Report.ProcedureSummary.ViewModels
{
    public class IncludesViewModel : SettingsSelectionBaseViewModel
    {
        public IncludesViewModel(IFilterThemeService filterThemeService) : base(filterThemeService)
        {
            this.ApplyTheme();
        }

        private bool _areProcedureCodeTotalIncluded;

        [ThemeProperty]
        public bool AreProcedureCodeTotalIncluded
        {
            get => this._areProcedureCodeTotalIncluded;
            set => this.SetValue(ref this._areProcedureCodeTotalIncluded, value);
        }

        private bool _areChartsIncluded;

        [ThemeProperty]
        public bool AreChartsIncluded
        {
            get => this._areChartsIncluded;
            set => this.SetValue(ref this._areChartsIncluded, value);
        }

        private bool _areProviderTotalsIncluded;

        [ThemeProperty]
        public bool AreProviderTotalsIncluded
        {
            get => this._areProviderTotalsIncluded;
            set => this.SetValue(ref this._areProviderTotalsIncluded, value);
        }

        private bool _areYtdTotalsIncluded;

        [ThemeProperty]
        public bool AreYtdTotalsIncluded
        {
            get => this._areYtdTotalsIncluded;
            set => this.SetValue(ref this._areYtdTotalsIncluded, value);
        }

        /// <summary>
        /// Unlike the four switches, these two lack ThemeProperty. Their values are pushed in by
        /// FilterViewModel whenever the date selection's range changes.
        /// </summary>
        private DateTime? _rangeStartYTDDate;

        public DateTime? RangeStartYTDDate
        {
            get => this._rangeStartYTDDate;
            set => this.SetValue(ref this._rangeStartYTDDate, value);
        }

        private DateTime? _rangeEndYTDDate;

        public DateTime? RangeEndYTDDate
        {
            get => this._rangeEndYTDDate;
            set => this.SetValue(ref this._rangeEndYTDDate, value);
        }
    }
}
