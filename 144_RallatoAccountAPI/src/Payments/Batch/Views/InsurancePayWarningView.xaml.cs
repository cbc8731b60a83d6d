namespace Rallato.AccountAPI.Payments.Batch.Views
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for InsurancePayWarningView.xaml
    /// </summary>
    public partial class InsurancePayWarningView : IInsurancePayWarningView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InsurancePayWarningView"/> class.
        /// </summary>
        public InsurancePayWarningView()
        {
            // Builds the window from the XAML, which wires the setup button to the click handler
            // below.
            this.InitializeComponent();
        }

        /// <summary>
        /// Event handler for Pelnero Pay setup button OnClick event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void DorroRixSetupButtonOnClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to true closes the modal dialog. The presenter treats that
            // result as the user asking for setup.
            this.DialogResult = true;
        }
    }
}
