/*
 * Backs the report's filter screen. FilterViewModel gets its child view models for providers,
 * billing types, first-visit dates, included options and new-patient referral choices through its
 * constructor, and exposes each one as a bindable property. GetOptionsData turns the current theme
 * into the options object that the report is generated from. Each smaller view model holds
 * settings marked with ThemeProperty and calls ApplyTheme at the end of its constructor.
 * IncludeNewPatientsViewModel recomputes HasErrors whenever a referral option changes, so at least
 * one of the three must stay selected.
 */
using System.Linq;
using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Report.Common.Models;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ViewModels;
using Report.Common.ViewModels.NonGeneric;
using Report.Common.ValidationRules;
using Report.NewPatientSummary.Models;
using Report.NewPatientSummary.Properties;
using Report.NewPatientSummary.Views;

namespace Report.NewPatientSummary.ViewModels;

public class FilterViewModel : FilterBaseViewModel
{
    #region Constructor

    /// <summary>
    /// The theme service, the themes data and the help topic go to the base class; the remaining
    /// view models are stored through their property setters.
    /// </summary>
    public FilterViewModel(
        IFilterThemeService<IThemeEngineTheme> themeService,
        SelectProviderViewModel providersData,
        SelectBillingTypeViewModel billingTypeData,
        PaymentsDateSelectionViewModel firstVisitsDateData,
        ThemeSelectionViewModel themesData,
        IncludedViewModel includedData,
        IncludeNewPatientsViewModel includeNewPatientsData)
        : base(themeService, themesData, HelpTopic.NewPatientSummaryReport)
    {
        ProvidersData = providersData;
        BillingTypesData = billingTypeData;
        FirstVisitDateData = firstVisitsDateData;
        IncludedData = includedData;
        IncludeNewPatientsData = includeNewPatientsData;
    }

    #endregion

    #region Properties

    public SelectProviderViewModel ProvidersData
    {
        get => _providersData;
        set => SetValue(ref _providersData, value);
    }

    public SelectBillingTypeViewModel BillingTypesData
    {
        get => _billingTypesData;
        set => SetValue(ref _billingTypesData, value);
    }

    public IncludedViewModel IncludedData
    {
        get => _includedData;
        set => SetValue(ref _includedData, value);
    }

    public PaymentsDateSelectionViewModel FirstVisitDateData
    {
        get => _firstVisitDateData;
        set => SetValue(ref _firstVisitDateData, value);
    }

    public IncludeNewPatientsViewModel IncludeNewPatientsData
    {
        get => _includeNewPatientsData;
        set => SetValue(ref _includeNewPatientsData, value);
    }

    protected override string MainHelpCanadaURL => "";

    protected override string MainHelpUsUrl => "";

    #endregion

    public override object GetOptionsData()
    {
        // The as cast yields null when BuildTheme returns something other than a ReportTheme, and
        // that null is then handed to ReportOptionsData.
        return new ReportOptionsData(BuildTheme() as ReportTheme);
    }

    #region Private members

    private SelectProviderViewModel _providersData;
    private SelectBillingTypeViewModel _billingTypesData;
    private IncludedViewModel _includedData;
    private PaymentsDateSelectionViewModel _firstVisitDateData;
    private IncludeNewPatientsViewModel _includeNewPatientsData;

    #endregion
}

/// <summary>
/// Holds the report-wide toggles for subtotals and charts, plus the patient sort range.
/// </summary>
public class IncludedViewModel : SettingsSelectionBaseViewModel
{
    #region Constructor

    public IncludedViewModel(IFilterThemeService<IThemeEngineTheme> themeService) : base(themeService)
    {
        // Runs after the base constructor has received the theme service.
        ApplyTheme();
    }

    #endregion
    #region ThemeKey properties

    [ThemeProperty]
    public bool IsSubtotalIncluded
    {
        get => _isSubtotalIncluded;
        set => SetValue(ref _isSubtotalIncluded, value);
    }

    [ThemeProperty]
    public bool AreChartsIncluded
    {
        get => _areChartsIncluded;
        set => SetValue(ref _areChartsIncluded, value);
    }

    [ThemeProperty]
    public PatientSortRange PatientSortRange
    {
        get => _patientSortRange;
        set => SetValue(ref _patientSortRange, value);
    }

    #endregion

    #region Private members

    private bool _isSubtotalIncluded;
    private bool _areChartsIncluded;
    private PatientSortRange _patientSortRange;

    #endregion
}

public class IncludeNewPatientsViewModel : SettingsSelectionBaseViewModel
{
    #region Constructor

    /// <summary>
    /// ApplyTheme is called last, after both child selection view models are assigned.
    /// </summary>
    public IncludeNewPatientsViewModel(
        IFilterThemeService themeService, 
        PatientRangeSelectionViewModel patientRangeSelectionData,
        ReferredByRangeSelectionViewModel referredByRangeSelectionData)
        : base(themeService)
    {
        PatientSelectionData = patientRangeSelectionData;
        ReferredBySelectionData = referredByRangeSelectionData;
        ApplyTheme();
    }

    #endregion

    #region Bind properties

    public PatientRangeSelectionViewModel PatientSelectionData
    {
        get => _patientSelectionData;
        set => SetValue(ref _patientSelectionData, value);
    }

    public ReferredByRangeSelectionViewModel ReferredBySelectionData
    {
        get => _referredBySelectionData;
        set => SetValue(ref _referredBySelectionData, value);
    }

    #endregion

    #region ThemeKey properties

    [ThemeProperty]
    public bool IsReferredByPatientIncluded
    {
        get => _isReferredByPatientIncluded;
        set
        {
            SetValue(ref _isReferredByPatientIncluded, value);
            // Re-evaluated after every change, so switching off the last selected referral option
            // sets HasErrors to true at once.
            HasErrors = GetHasError();
        }
    }

    [ThemeProperty]
    public bool IsReferredByOtherIncluded
    {
        get => _isReferredOtherPatientIncluded;
        set
        {
            SetValue(ref _isReferredOtherPatientIncluded, value);
            HasErrors = GetHasError();
        }
    }

    [ThemeProperty]
    public bool IsNotReferredSelected
    {
        get => _isNotReferredSelected;
        set
        {
            SetValue(ref _isNotReferredSelected, value);
            HasErrors = GetHasError();
        }
    }

    #endregion

    #region Private members

    private bool _isReferredByPatientIncluded;
    /// <summary>
    /// Backing field for IsReferredByOtherIncluded.
    /// </summary>
    private bool _isReferredOtherPatientIncluded;
    private bool _isNotReferredSelected;
    private PatientRangeSelectionViewModel _patientSelectionData;
    private ReferredByRangeSelectionViewModel _referredBySelectionData;

    private protected bool GetHasError()
    {
        // Returns true only when none of the three options is selected. For example, false, false,
        // false gives an error, while any single true clears it.
        return !IsReferredByPatientIncluded && !IsReferredByOtherIncluded && !IsNotReferredSelected;
    }

    #endregion
}

/// <summary>
/// Reuses the payments date selector for first-visit dates and changes only the future-date
/// validation message.
/// </summary>
public class PaymentsDateSelectionViewModel : SelectPaymentsDateViewModel
{
    public PaymentsDateSelectionViewModel(IFilterThemeService<ISelectPaymentsDateAwareTheme> themeService)
        : base(themeService)
    {
        // Flattens the per-property rule lists, picks out each DateFutureValidationRule and gives
        // it this report's message; rules of other types keep their own text.
        ValidationRules.SelectMany(r => r.Value)
            .OfType<DateFutureValidationRule>()
            .ForEach(r => r.ErrorMessage = Resources.DateFutureValidationMessage);
    }
}
