/*
 * Keeps the main tab control's selected tab locked to the view model's current page and keeps
 * keyboard focus on the tab control. A user's tab click that disagrees with `CurrentPageIndex` is
 * reverted, and Ctrl+N or Ctrl+B moves focus back to the tabs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CalnoVan.ViewModel;

namespace CalnoVan.View
{
    /// <summary>
    /// Interaction logic for CalnoVanControl.xaml
    /// </summary>
    public partial class CalnoVanControl : UserControl
    {
        public CalnoVanControl()
        {
            InitializeComponent();
        }

        private void mainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The DataContext must be a `CalnoVanViewModel`. The reset is queued with BeginInvoke
            // rather than done inline, so it runs after the current selection change has finished
            // and the tab follows the view model, not the click.
            if (mainTabControl.SelectedIndex != ((CalnoVanViewModel) DataContext).CurrentPageIndex)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    mainTabControl.SelectedIndex = ((CalnoVanViewModel) DataContext).CurrentPageIndex;
                }), DispatcherPriority.Render);
            }

            mainTabControl.Focus();
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Control exactly, so Ctrl+Shift+N does not match. The event is
            // not marked handled, so the key still reaches child controls after focus moves.
            if (e.Key == Key.N && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                mainTabControl.Focus();
            }
            else if (e.Key == Key.B && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                mainTabControl.Focus();
            }
        }
    }
}
