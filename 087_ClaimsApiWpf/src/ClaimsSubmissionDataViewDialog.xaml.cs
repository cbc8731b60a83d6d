/*
 * Displays claims submission data in a window and lets the user copy the JSON text box's contents
 * to the clipboard; View binds the model and shows the window without waiting.
 */
namespace ClaimsApi.Wpf
{
    using System.Windows;

    using ClaimsApi.Business;
    using ClaimsApi.Business_Interfaces;

    /// <summary>
    /// Interaction logic for ClaimsSubmissionDataViewDialog.xaml
    /// </summary>
    public partial class ClaimsSubmissionDataViewDialog : Window, IClaimsSubmissionDataView
    {
        public ClaimsSubmissionDataViewDialog()
        {
            this.InitializeComponent();
        }

        public void CopyToClipboardButton_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(this.JsonTextBox.Text);
        }

        public void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public void View(ClaimsSubmissionDataViewModel claimsSubmissionDataViewModel)
        {
            this.DataContext = claimsSubmissionDataViewModel;
            // Modeless: Show returns immediately, so the caller is not blocked while the data is
            // displayed.
            this.Show();
        }
    }
}
