/*
 * Settings dialog whose bindings read from the passed view model. The save button closes it with a
 * positive result.
 */
namespace SignatureManager.ViewModels
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for SignatureManagerSettings.xaml
    /// </summary>
    public partial class SignatureManagerSettings : Window
    {
        public SignatureManagerSettings(SignatureManagerViewModel viewModel)
        {
            this.InitializeComponent();
            this.DataContext = viewModel;
        }

        private void ButtonSaveSettings_OnClick(object sender, System.EventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog and makes that call
            // return true.
            this.DialogResult = true;
        }
    }
}
