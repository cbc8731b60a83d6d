/*
 * Lets the user choose a path, either by typing it or through a save dialog filtered to .zip
 * files. When OK is pressed, it copies the current zip archive to that path.
 */
using System;
using System.IO;
using System.Windows;
using CalnoVan.BaseClasses;
using Microsoft.Win32;

namespace CalnoVan.View
{
    /// <summary>
    /// Interaction logic for CopyFileDialog.xaml
    /// </summary>
    public partial class CopyFileDialog : Window
    {
        public CopyFileDialog()
        {
            InitializeComponent();
        }

        public string FileName
        {
            get
            {
                return txtFileName.Text;
            }
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // Suggests only the file-name part of the current archive path; for example,
            // C:\a\b.zip gives b.zip.
            saveFileDialog.FileName = Path.GetFileName(ZipArchivatorHelper.ArchiveName);
            saveFileDialog.Filter = "Archive (*.zip)|*.zip";

            bool? dialogResult = saveFileDialog.ShowDialog(this);

            if (dialogResult == true)
            {
                txtFileName.Text = saveFileDialog.FileName;
            }
        }

        private void btnDialogOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // DialogResult is set only after the copy succeeds. On any exception the message
                // is shown and the dialog stays open so the user can enter another path.
                ZipArchivatorHelper.CopyZipArchive(txtFileName.Text);
                this.DialogResult = true;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Saving path error. " + ex.Message, "CalnoVan");
            }
        }
    }
}
