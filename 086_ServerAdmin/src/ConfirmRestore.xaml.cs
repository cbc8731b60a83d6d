/*
 * Shows a confirmation dialog before restoring a database from the DBCopyForBackup folder under
 * the given common folder. The Yes button is enabled only while the typed text matches the full
 * confirmation sentence, and the dialog's DialogResult tells the caller which button was pressed.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ServerAdmin
{
    /// <summary>
    /// Interaction logic for ConfirmRestore.xaml
    /// </summary>
    public partial class ConfirmRestore : System.Windows.Window
    {
        private string restoreConfirmText = "Restore database last used on ";

        public ConfirmRestore(string commonFolder, string lastUsedDate)
        {
            string sDBCopyforBackupDir = commonFolder + @"\DBCopyForBackup";

            InitializeComponent();
            RestoreFromLocation.Text = sDBCopyforBackupDir;

            // The date is appended to the instance's own sentence once, in the constructor, so the
            // text shown and the text the user must type stay identical.
            restoreConfirmText += lastUsedDate;
            ConfirmTextBlock.Text = restoreConfirmText;
            LastUsedTextBlock.Text += lastUsedDate;
        }

        private void NoButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            Close();            
        }

        private void YesButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            Close();            
        }

        private void VerifyTextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // The comparison ignores case, so with a date X, typing "restore database last used on
            // X" enables Yes, while any missing or extra character disables it again.
            if (String.Compare(VerifyTextBox.Text, restoreConfirmText, true) == 0)
            {
                YesButton.IsEnabled = true;
            }
            else
            {
                YesButton.IsEnabled = false;               
            }
        }
    }
}
