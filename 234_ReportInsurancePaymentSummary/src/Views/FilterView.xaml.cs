using Report.Common.Views;

namespace Report.InsurancePaymentSummary.Views;

/// <summary>
/// Логика взаимодействия для FilterView.xaml
/// </summary>
public partial class FilterView : FilterBaseView
{
    /// <summary>
    /// Code-behind only loads the XAML; the bound view models supply all filter state.
    /// </summary>
    public FilterView()
    {
        InitializeComponent();
    }
}
