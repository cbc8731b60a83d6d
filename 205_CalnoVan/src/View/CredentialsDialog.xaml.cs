/*
 * Collects a user name and a password, which the caller reads after the dialog closes.
 */
using System.Windows;

namespace CalnoVan.View
{
    /// <summary>
    /// Interaction logic for CredentialsDialog.xaml
    /// </summary>
    public partial class CredentialsDialog : Window
    {
        public CredentialsDialog()
        {
            InitializeComponent();
        }

        public string User
        {
            get
            {
                return this.txtUser.Text;
            }
        }

        public string Password
        {
            get
            {
                return this.txtPassword.Password;
            }
        } 
        private void btnDialogOk_Click(object sender, RoutedEventArgs e)
        {
            // When the window was shown with ShowDialog, setting DialogResult also closes it and
            // returns true to the caller.
            this.DialogResult = true;
        }
    }
}
