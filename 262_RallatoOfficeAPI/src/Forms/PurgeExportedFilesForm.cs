using System;
using System.Diagnostics;
using System.Windows.Forms;
using Rallato.Common.Helpers;
using Rallato.Office.API.Managers;
using Rallato.Shared.Nondb;

namespace Rallato.Office.API.Forms
{
    /// <summary>
    /// The form that provides the end user with the ability to purge data, text and log files
    /// </summary>
    public partial class PurgeExportedFilesForm : Form
    {
        /// <summary>
        /// Starts from defaults so the form holds a usable value even when the caller passes null;
        /// the controls then keep their designer values (1, no period selected).
        /// </summary>
        private PurgeExportedFilesData _purgeExportedData = new PurgeExportedFilesData();

        /// <summary>
        /// Initializes a new instance of the PurgeExportedFilesForm class.
        /// </summary>
        public PurgeExportedFilesForm(PurgeExportedFilesData theData)
        {
            InitializeComponent();
            SetPurgeExportedData(theData);
        }

        /// <summary>
        /// Return the entered values if the form was closed normally, otherwise null
        /// </summary>
        /// <param name="theData"></param>
        /// <returns></returns>
        public static PurgeExportedFilesData Launch(PurgeExportedFilesData theData)
        {
            PurgeExportedFilesData retVal = null;
            PurgeExportedFilesForm theForm = new PurgeExportedFilesForm(theData);
            if (theForm.ShowDialog() == DialogResult.OK)
            {
                // Returns a copy, so later edits to the form's data cannot reach the caller's
                // result.
                retVal = new PurgeExportedFilesData(theForm._purgeExportedData);
            }
            return retVal;
        }

        /// <summary>
        /// Open the Folder.
        /// </summary>
        private void ExportsFolderBtn_Click(object sender, EventArgs e)
        {
            // Opens the exports folder in the shell's default handler; it only shows the folder
            // and deletes nothing.
            Process.Start(RegFuncs.GetExportsPath());
        }

        /// <summary>
        /// Set the internal data structure for the Purge Exported Files data
        /// </summary>
        private void SetPurgeExportedData(PurgeExportedFilesData theData)
        {
            if (theData != null)
            {
                // Copies field by field instead of keeping the caller's object, so changes made in
                // the dialog never reach theData until OK is pressed.
                _purgeExportedData.PurgeExportType = theData.PurgeExportType;
                _purgeExportedData.PurgeExportNumeric = theData.PurgeExportNumeric;
                _purgeExportedData.PurgeExportFilter = theData.PurgeExportFilter;

                // Set the form's internal values for Numeric and Filter
                TimeFrameUpDn.Value = _purgeExportedData.PurgeExportNumeric;
                // Relies on the ExportFilter values matching the combo order Days=0, Weeks=1,
                // Months=2; reordering either one breaks this cast.
                TimeFrameCbx.SelectedIndex = (int)_purgeExportedData.PurgeExportFilter;

                // Set the form's internal values for the Type of data that will be purged
                if (_purgeExportedData.PurgeExportType == ExportType.Letters)
                {
                    LettersRbn.Checked = true; // Letters only
                    ReportsRbn.Checked = false; // Reports only
                    AllFilesRbn.Checked = false; // All files
                }
                else if (_purgeExportedData.PurgeExportType == ExportType.Reports)
                {
                    LettersRbn.Checked = false;
                    ReportsRbn.Checked = true;
                    AllFilesRbn.Checked = false;
                }
                else
                {
                    LettersRbn.Checked = false;
                    ReportsRbn.Checked = false;
                    AllFilesRbn.Checked = true;
                }
            }
        }

        /// <summary>
        /// The Click handlers set all three buttons and the type directly, so the data does not
        /// depend on radio grouping or CheckedChanged.
        /// </summary>
        private void LettersRbn_Click(object sender, EventArgs e)
        {
            LettersRbn.Checked = true;
            ReportsRbn.Checked = false;
            AllFilesRbn.Checked = false;
            _purgeExportedData.PurgeExportType = ExportType.Letters;
        }

        private void ReportsRbn_Click(object sender, EventArgs e)
        {
            LettersRbn.Checked = false;
            ReportsRbn.Checked = true;
            AllFilesRbn.Checked = false;
            _purgeExportedData.PurgeExportType = ExportType.Reports;
        }

        private void AllFilesRbn_Click(object sender, EventArgs e)
        {
            LettersRbn.Checked = false;
            ReportsRbn.Checked = false;
            AllFilesRbn.Checked = true;
            _purgeExportedData.PurgeExportType = ExportType.All;
        }

        private void TimeFrameUpDn_ValueChanged(object sender, EventArgs e)
        {
            // The designer sets Minimum to 1, so the purge age is never zero or negative.
            _purgeExportedData.PurgeExportNumeric = (int)TimeFrameUpDn.Value;
        }

        private void TimeFrameCbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            string cbxItem = TimeFrameCbx.Text.Trim();

            // Matches the visible item text, so renaming an item in the designer changes which
            // filter is picked.
            if (cbxItem.Equals("Day(s) ago"))
            {
                _purgeExportedData.PurgeExportFilter = ExportFilter.Days;
            }
            else if (cbxItem.Equals("Week(s) ago"))
            {
                _purgeExportedData.PurgeExportFilter = ExportFilter.Weeks;
            }
            else
            {
                // "Month(s) ago"
                _purgeExportedData.PurgeExportFilter = ExportFilter.Months;
            }
        }

        /// <summary>
        /// Data is already current through the change handlers; OK only closes with DialogResult.OK
        /// so Launch returns a copy.
        /// </summary>
        private void OKBtn_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            base.Dispose();
            base.Close();
        }
    }
}
