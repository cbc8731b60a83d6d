/*
 * Copies the CanSelectYTDTotals dependency property onto the DataContext by property name. This
 * happens whenever the value changes and whenever a new DataContext arrives, so the value set on
 * the view reaches its view model.
 */
using System.Windows;
using System.Windows.Controls;

using Rallato.Common.Helpers;

namespace Report.PaymentSummary.View
{
    /// <summary>
    /// Interaction logic for IncludesView.xaml
    /// </summary>
    public partial class IncludesView : UserControl
    {
        public static readonly DependencyProperty CanSelectYTDTotalsProperty = DependencyProperty.Register(
            nameof(CanSelectYTDTotals),
            typeof(bool),
            typeof(IncludesView),
            new PropertyMetadata(true, OnCanSelectYTDTotalsChanged));

        public IncludesView()
        {
            this.InitializeComponent();
            this.DataContextChanged += (s, e) =>
            {
                if (this.DataContext is not null)
                {
                    // The change callback fires only on value changes, so a newly assigned
                    // DataContext is given the current value here.
                    this.DataContext.TrySetProperty(nameof(CanSelectYTDTotals), this.CanSelectYTDTotals);
                }
            };
        }

        public bool CanSelectYTDTotals
        {
            get { return (bool)GetValue(CanSelectYTDTotalsProperty); }
            set { SetValue(CanSelectYTDTotalsProperty, value); }
        }

        private static void OnCanSelectYTDTotalsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is IncludesView view)
            {
                // The null check lets the value be set before a DataContext exists; the
                // DataContextChanged handler copies it later.
                view.DataContext?.TrySetProperty(nameof(CanSelectYTDTotals), view.CanSelectYTDTotals);
            }
        }
    }
}
