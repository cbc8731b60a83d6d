/*
 * Code-behind for the options view that passes keyboard focus on to the next focusable element
 * when the view itself receives focus.
 */
using System.Windows;
using System.Windows.Input;

using Report.Common.ViewModels;

namespace Report.DailyProviderTransactions.Views
{
	public partial class OptionsView
    {
        public OptionsView()
        {
            InitializeComponent();
        }

        protected ThemeSelectionViewModel ViewModel => DataContext as ThemeSelectionViewModel;

        protected override void OnGotFocus( RoutedEventArgs e )
        {
            base.OnGotFocus( e );

            // Only focus that lands on the view itself is moved; focus events that bubble up from
            // a child are left alone.
            if( Equals( e.OriginalSource, this ) )
            {
                var req = new TraversalRequest( FocusNavigationDirection.Next );
                MoveFocus( req );
            }
        }
    }
}
