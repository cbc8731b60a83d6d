/*
 * Options panel control that exposes CanSelectYTDTotals as a dependency property and copies its
 * value onto a same-named property of the data context. The copy runs whenever the data context is
 * replaced and whenever the property changes, so the context ends up with the current value
 * whichever is assigned first.
 */
using Rallato.Common.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace Report.AdjustmentSummary.View
{
    /// <summary>
    /// Interaction logic for IncludesView.xaml
    /// </summary>
    public partial class IncludesView : UserControl
    {
        public IncludesView()
        {
            this.InitializeComponent();
            
            this.DataContextChanged += (s, e) =>
            {
                if (this.DataContext == null)
                {
                    return;
                }

                // A new data context receives the current value at once, even if the property was
                // set before the context existed.
                this.DataContext.TrySetProperty(nameof(this.CanSelectYTDTotals), this.CanSelectYTDTotals);
            };
        }

        /// <summary>
        /// The default is true, so YTD totals are selectable unless a binding or setter turns them
        /// off.
        /// </summary>
        public static readonly DependencyProperty CanSelectYTDTotalsProperty =
            DependencyProperty.Register(nameof(CanSelectYTDTotals), typeof(bool), typeof(IncludesView), new PropertyMetadata(true, IncludesView.OnCanSelectYTDTotalsChanged));

        public bool CanSelectYTDTotals
        {
            get { return (bool)this.GetValue(IncludesView.CanSelectYTDTotalsProperty); }
            set { this.SetValue(IncludesView.CanSelectYTDTotalsProperty, value); }
        }

        private static void OnCanSelectYTDTotalsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is IncludesView incView)
            {
                // A change made while there is no data context is not lost, because the
                // DataContextChanged handler copies the value later.
                if (incView.DataContext == null)
                {
                    return;
                }

                incView.DataContext.TrySetProperty(nameof(incView.CanSelectYTDTotals), incView.CanSelectYTDTotals);
            }
        }
    }
}
