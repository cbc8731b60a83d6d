using System.Collections.Generic;
using System.Windows.Forms;
using Pelnero.BillingStatements.Entities.History;

namespace Pelnero.BillingStatements.History
{
    /// <summary>
    /// Triggers the dialog box to save the exported file.
    /// </summary>
    public interface IExportSubmissionHistoryDao
    {
        /// <summary>
        /// Shows the SaveFileDialog.
        /// </summary>
        /// <returns>Returns the result after the user has clicked the 'OK' or 'Cancel' button.</returns>
        DialogResult GetSaveFileDialog();
        /// <summary>
        /// Writes the given submissions using only the listed columns.
        /// </summary>
        void ExportView(List<AccountSubmission> accountSubmissions, List<string> exportedColumns);
    }
}
