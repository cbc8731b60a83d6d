/*
 * Top-level filter that holds the sub-view-models for providers, billing types, dates, grouping,
 * includes and categories. It keeps the includes panel's YTD range in step with the date
 * selection. The constructor stores each part, subscribes weakly to the date view model's
 * PropertyChanged and computes the YTD once. Later changes to the range dates or the preset
 * recompute it through UpdateYtd. UpdateYtd asks the date view model to recalculate and copies its
 * YTD start and end into IncludesData. GetOptionsData wraps the built theme into report options.
 */
using Report.Common.ReportBase;
using Report.Common.Services;
using Report.Common.ViewModels;
using Report.ProcedureSummary.Models;
using System.ComponentModel;
using System.Windows;
using Rallato.Common.Helpers;

namespace Report.ProcedureSummary.ViewModels
{
    public class FilterViewModel
        : FilterBaseViewModel
    {
        public FilterViewModel(
            IFilterThemeService<ReportTheme> filterThemeService,
            ThemeSelectionViewModel themeSelectionData,
            SelectProviderViewModel providersData,
            SelectBillingTypeViewModel billingTypeData,
            CompletedProceduresDateSelectionViewModel completedProceduresData,
            TransactionsByViewModel proceduresByData,
            IncludesViewModel includesData,
            ProcedureCodeCategoriesSelectionViewModel categoriesSelectionData)
            : base(filterThemeService, themeSelectionData, HelpTopic.ProcedureSummary
                  )
        {
            this.ProvidersData = providersData;
            this.BillingTypesData = billingTypeData;
            this.CompletedProceduresData = completedProceduresData;
            this.ProceduresByData = proceduresByData;
            this.IncludesData = includesData;
            this.CategoriesSelectionData = categoriesSelectionData;

            // This is null when built without dependencies; the subscription is then skipped, and
            // UpdateYtd leaves the dates alone.
            if (completedProceduresData != null)
            {
                // A weak handler stops the date view model's event from keeping this filter alive.
                WeakEventManager<INotifyPropertyChanged, PropertyChangedEventArgs>.AddHandler(completedProceduresData, "PropertyChanged", OnDateChanged);
            }

            // Runs after the assignments above because it reads CompletedProceduresData and
            // IncludesData.
            this.UpdateYtd();
        }

        private void UpdateYtd()
        {
            this.CompletedProceduresData?.UpdateYtd();
            if (this.IncludesData != null)
            {
                // The null-conditional reads copy null when there is no date view model.
                this.IncludesData.RangeEndYTDDate = this.CompletedProceduresData?.RangeEndYTDDate;
                this.IncludesData.RangeStartYTDDate = this.CompletedProceduresData?.RangeStartYTDDate;
            }
        }

        private void OnDateChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // nameof yields only the member name, so these cases match RangeEndDate,
                // SelectedDateRange and RangeStartDate; any other property change is ignored.
                case nameof(this.CompletedProceduresData.RangeEndDate):
                case nameof(this.CompletedProceduresData.SelectedDateRange):
                case nameof(this.CompletedProceduresData.RangeStartDate):
                    this.UpdateYtd();
                    break;
            }
        }

        #region Theme Properties
        private SelectBillingTypeViewModel _billingTypesData;

        public SelectBillingTypeViewModel BillingTypesData
        {
            get => this._billingTypesData;
            set => this.SetValue(ref this._billingTypesData, value);
        }

        private ProcedureCodeCategoriesSelectionViewModel _categoriesSelectionData;

        public ProcedureCodeCategoriesSelectionViewModel CategoriesSelectionData
        {
            get => this._categoriesSelectionData;
            set => this.SetValue(ref this._categoriesSelectionData, value);
        }

        private SelectProviderViewModel _providersData;

        public SelectProviderViewModel ProvidersData
        {
            get => this._providersData;
            set => this.SetValue(ref this._providersData, value);
        }

        private CompletedProceduresDateSelectionViewModel _completedProceduresData;

        public CompletedProceduresDateSelectionViewModel CompletedProceduresData
        {
            get => this._completedProceduresData;
            set => this.SetValue(ref this._completedProceduresData, value);
        }

        private TransactionsByViewModel _proceduresByData;

        public TransactionsByViewModel ProceduresByData
        {
            get => this._proceduresByData;
            set => this.SetValue(ref this._proceduresByData, value);
        }

        private IncludesViewModel _includesData;

        public IncludesViewModel IncludesData
        {
            get => this._includesData;
            set => this.SetValue(ref this._includesData, value);
        }

        #endregion

        protected override string MainHelpCanadaURL => string.Empty;

        protected override string MainHelpUsUrl => string.Empty;

        public override object GetOptionsData()
        {
            // The as cast yields null if BuildTheme returns anything other than a ReportTheme, and
            // that null is what ReportOptionsData receives.
            return new ReportOptionsData(this.BuildTheme() as ReportTheme);
        }
    }
}
