/*
 * Lets the user pick the start or end of a referred-by range through a dialog: each command
 * handler passes its own text box to SelectReferredBy, which shows a ReferralSelectionView in a
 * tool-window dialog and writes the chosen value into that box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Rallato.Controls.WPF.Dialogs;
using Rallato.Controls.WPF.MVVM;

namespace Report.Common.Views
{
    /// <summary>
    /// Interaction logic for ReferredByRangeSelectionView.xaml
    /// </summary>
    public partial class ReferredByRangeSelectionView
    {
        public ReferredByRangeSelectionView()
        {
            InitializeComponent();
        }

        private void OnSelectStartReferredBy(object sender, ExecutedRoutedEventArgs e)
        {
            SelectReferredBy(RangeStartTextBox);
        }

        private void OnSelectEndReferredBy(object sender, ExecutedRoutedEventArgs e)
        {
            SelectReferredBy(RangeEndTextBox);
        }

        private void SelectReferredBy(TextBox textBox)
        {
            try
            {
                // The flag stays raised for the dialog's whole lifetime and is lowered in finally,
                // so it returns to false even if opening the dialog throws.
                IsManualSearch = true;
                ReferralSelectionView view = new ReferralSelectionView();
                ViewModelLocator.SetAutoLocateViewModel(view, true);
                Dialog dlg = new Dialog(Window.GetWindow(this), "Select Referred By Dr/Other", view);
                dlg.Style.Setters.Add(new Setter(Window.WindowStyleProperty, WindowStyle.ToolWindow));
                dlg.DialogTemplate = DialogTemplate.Custom;
                if (dlg.Launch())
                {
                    // Result is cast with as, so a non-string result clears the box; UpdateSource
                    // then pushes the new text to the bound source at once instead of waiting for
                    // the binding's own update trigger.
                    textBox.Text = dlg.Result as string;
                    textBox.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
                }
            }
            finally
            {
                IsManualSearch = false;
            }
        }
    }
}
