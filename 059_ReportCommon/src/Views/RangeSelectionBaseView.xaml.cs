/*
 * Gives range selection views a protected IsManualSearch flag, held in a dependency property that
 * starts false, for a view to raise while a manual search is under way.
 */
using System.Windows;
using System.Windows.Controls;
using Rallato.Controls.WPF.Dialogs;
using Rallato.Controls.WPF.MVVM;

namespace Report.Common.Views
{
    /// <summary>
    /// Base view for range selections that tracks a manual search.
    /// </summary>
    public class RangeSelectionBaseView : UserControl
    {
        protected static readonly DependencyProperty IsManualSearchProperty = DependencyProperty.Register("IsManualSearch", typeof(bool), typeof(RangeSelectionBaseView), new PropertyMetadata(false));
        /// <summary>
        /// The wrapper is protected, so code outside the view and its subclasses cannot set the
        /// flag through it.
        /// </summary>
        protected bool IsManualSearch
        {
            get { return (bool)GetValue(IsManualSearchProperty); }
            set { SetValue(IsManualSearchProperty, value); }
        }
    }
}
