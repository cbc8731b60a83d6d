/*
 * Lets the user pick a fee schedule file to import or a name to export to, with standard Windows
 * open and save dialogs. Both public methods go through one private path: the enum picks the
 * dialog, ShowFileDialogSTACheck hands the work to ThreadHelper.RunInSTAThread, and ShowFileDialog
 * shows the matching dialog. Import accepts CSV, XLS or XLSX files, while export offers CSV only.
 * The caller always gets back a FileDialogResult holding the chosen file name and the dialog's
 * result.
 */
using System.IO;
using System.Windows.Forms;

namespace FeeSchedule
{
    public static class ImportExportDialogHelper
    {
        private enum DialogType
        {
            ImportDialog,
            ExportDialog
        }

        public static FileDialogResult SelectExportFile()
        {
            return ShowFileDialogSTACheck(DialogType.ExportDialog);
        }

        public static FileDialogResult SelectImportFile()
        {
            return ShowFileDialogSTACheck(DialogType.ImportDialog);
        }

        private static FileDialogResult ShowFileDialogSTACheck(DialogType dialogType)
        {

            FileDialogResult exportFileName = null;
            // The lambda writes the dialog's result into the captured local, which is returned
            // once RunInSTAThread comes back.
            ThreadHelper.RunInSTAThread(() =>
            {
                exportFileName = ShowFileDialog(dialogType);
            });
            return exportFileName;
        }

        private static FileDialogResult ShowFileDialog(DialogType dialogType)
        {
            switch (dialogType)
            {
                case DialogType.ImportDialog:
                    return ShowImportFileDialog();
                case DialogType.ExportDialog:
                    return ShowExportFileDialog();
                // Any value not listed falls back to the import dialog.
                default:
                    return ShowImportFileDialog();
            }
        }

        private static FileDialogResult ShowImportFileDialog()
        {
            OpenFileDialog fileDialog = new OpenFileDialog()
            {
                Title = "Select file to import",
                Filter = "CSV (Comma delimited)(*.csv)|*.csv|Excel 97-2003 Workbook (*.xls)|*.xls|Excel Workbook (*.xlsx)|*.xlsx",
                RestoreDirectory = false,
                AutoUpgradeEnabled = true
            };
            var dialogResult = fileDialog.ShowDialog(Form.ActiveForm);
            // The file name is passed on even when the user cancels, so callers must check the
            // dialog result before using it.
            return new FileDialogResult(fileDialog.FileName, dialogResult);
        }

        private static FileDialogResult ShowExportFileDialog()
        {
            SaveFileDialog fileDialog = new SaveFileDialog()
            {
                Title = "Export File As",
                Filter = "CSV (Comma delimited)(*.csv)|*.csv",
                FileName = "Fee Schedule Export",
                RestoreDirectory = false,
                AutoUpgradeEnabled = true
            };
            var dialogResult = fileDialog.ShowDialog(Form.ActiveForm);
            return new FileDialogResult(fileDialog.FileName, dialogResult);
        }
    }
}
