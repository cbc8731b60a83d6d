/*
 * Writes a list of account submissions to a CSV file the user picks. GetSaveFileDialog must return
 * OK before ExportView runs, because only an OK result stores the chosen full path in the path
 * field. ExportView turns the submissions into rows, limited to the exported columns, and writes
 * the CSV text to that path.
 */
using Pelnero.BillingStatements.Entities.History;
using Rallato.Common.Helpers;
using Rallato.Shared.Nondb;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Pelnero.BillingStatements.History
{
    public class ExportSubmissionHistoryDao : IExportSubmissionHistoryDao
    {
        /// <summary>
        /// Full path of the last file accepted in the save dialog. A cancelled dialog leaves it
        /// unchanged, so a later export reuses the earlier choice.
        /// </summary>
        private string path;

        public void ExportView(List<AccountSubmission> accountSubmissions, List<string> exportedColumns)
        {
            var csvText = CSVExportHelper.ExportToString(ConvertSubmissions(accountSubmissions, exportedColumns));
            // WriteAllText replaces any file that already exists at the path.
            File.WriteAllText(path, csvText);
        }

        private AccountSubmissionCSVSource ConvertSubmissions(List<AccountSubmission> accountSubmissions, List<string> exportedColumns)
        {
            var source = new AccountSubmissionCSVSource(exportedColumns);
            source.ConvertListToRow(accountSubmissions);
            return source;
        }

        public DialogResult GetSaveFileDialog()
        {
            var exportsPath = RegFuncs.GetExportsPath();

            var saveFileDialog = new SaveFileDialog
            {
                InitialDirectory = exportsPath,
                Filter = "CSV Files | *.csv",
                DefaultExt = "csv"
            };

            var result = saveFileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                path = Path.GetFullPath(saveFileDialog.FileName);
            }

            return result;
        }
    }
}
