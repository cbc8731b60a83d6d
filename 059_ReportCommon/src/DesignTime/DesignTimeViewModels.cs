namespace Report.Common.DesignTime
{
    // Design-time instances of the filter view models for the XAML designer (the reports' DesignTime
    // filter view models are built from them): no theme service and no unit of work.

    public class CCSelectionViewModel : ViewModels.CCSelectionViewModel
    {
        public CCSelectionViewModel() : base(null, null) { }
    }

    public class DateRangeFiscalSelectionViewModel : ViewModels.DateRangeFiscalSelectionViewModel
    {
        public DateRangeFiscalSelectionViewModel() : base(null, null) { }
    }

    public class DateRangeFutureSelectionViewModel : ViewModels.DateRangeFutureSelectionViewModel
    {
        public DateRangeFutureSelectionViewModel() : base(null) { }
    }

    public class DateRangeSelectionViewModel : ViewModels.DateRangeSelectionViewModel
    {
        public DateRangeSelectionViewModel() : base(null) { }
    }

    public class PatientRangeSelectionViewModel : ViewModels.PatientRangeSelectionViewModel
    {
        public PatientRangeSelectionViewModel() : base(null, null) { }
    }

    public class ReferredByRangeSelectionViewModel : ViewModels.ReferredByRangeSelectionViewModel
    {
        public ReferredByRangeSelectionViewModel() : base(null, null) { }
    }

    public class SelectBillingTypeViewModel : ViewModels.SelectBillingTypeViewModel
    {
        public SelectBillingTypeViewModel() : base((Services.NonGeneric.IFilterThemeService)null) { }
    }

    public class SelectInsurancePlanTypeViewModel : ViewModels.SelectInsurancePlanTypeViewModel
    {
        public SelectInsurancePlanTypeViewModel() : base(null) { }
    }

    public class SelectInsurancePlanViewModel : ViewModels.SelectInsurancePlanViewModel
    {
        public SelectInsurancePlanViewModel() : base(null, null) { }
    }

    public class SelectProviderViewModel : ViewModels.SelectProviderViewModel
    {
        public SelectProviderViewModel() : base((Data.IProviderRepositoryAware)null, null) { }
    }

    public class ThemeSelectionViewModel : ViewModels.ThemeSelectionViewModel
    {
        public ThemeSelectionViewModel() : base(null) { }
    }

    public class TransactionsByViewModel : ViewModels.TransactionsByViewModel
    {
        public TransactionsByViewModel() : base(null) { }
    }
}
