using System.Windows.Controls;

namespace Report.NewPatientSummary.Views;

/// <summary>
/// Interaction logic for FilterView.xaml
/// </summary>
public partial class FilterView
{
    /// <summary>
    /// Layout lives in the XAML; the provider and billing type selectors are declared there.
    /// </summary>
    public FilterView()
    {
        InitializeComponent();
    }
}
