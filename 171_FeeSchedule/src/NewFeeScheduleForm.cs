/*
 * Dialog for creating a fee schedule: the user enters a name, picks a starting point (blank, copy
 * of an existing schedule, or import from a file) and picks a position. Every relevant change,
 * whether typing, a radio toggle, a drop menu closing or a file import, calls the view model's
 * SetStateHelperMessages. The internal Set/Clear methods let the view model place or remove error
 * marks beside each input. injectViewModel must run before the user can interact with the form,
 * because every handler dereferences newFeeScheduleViewModel. Whether OK closes the dialog is left
 * to the view model.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FeeSchedule
{
    public partial class NewFeeScheduleForm : Form
    {
        private Color defaultBackColor;
        internal NewFeeScheduleViewModel newFeeScheduleViewModel;

        public NewFeeScheduleForm()
        {
            InitializeComponent();
            // Taken after InitializeComponent, so it holds the name box's colour as the designer
            // set it.
            defaultBackColor = FeeScheduleNameTxb.BackColor;
        }

        internal void injectViewModel(NewFeeScheduleViewModel nfsvm)
        {
            newFeeScheduleViewModel = nfsvm;
            // Validation state is refreshed first, before the drop menus are given their data.
            newFeeScheduleViewModel.SetStateHelperMessages();
            
            // Each drop menu gets its own list view model and connection object, and these
            // settings override the designer's values (unnamed options shown, multi-select on).
            CopyFeeScheduleDropMenu.ViewModel = new Rallato.PORep.ViewModels.FeeScheduleListViewModel(new Pelnero.DataAccess.Faircom.ConnectionDao());
            CopyFeeScheduleDropMenu.HideUnnamedOption = true;
            CopyFeeScheduleDropMenu.MultiSelect = false;

            SelectFeeScheduleDropMenu.ViewModel = new Rallato.PORep.ViewModels.FeeScheduleListViewModel(new Pelnero.DataAccess.Faircom.ConnectionDao());
            SelectFeeScheduleDropMenu.HideUnnamedOption = true;
            SelectFeeScheduleDropMenu.MultiSelect = false;
        }

        internal delegate CLOSE_FORM ButtonClickDelegate();

        private void OKBtn_Click(object sender, EventArgs e)
        {
            // The view model decides whether the dialog closes; any result other than
            // CLOSE_FORM.CLOSE keeps it open.
            CLOSE_FORM res = new ButtonClickDelegate(newFeeScheduleViewModel.Ok_Button_Click)();
            if (res == CLOSE_FORM.CLOSE)
                this.Close();
        }

        private void CancelBtn_Click(object sender, EventArgs e) => Close();

        private void UpdateStateChanges(object sender, EventArgs e) => newFeeScheduleViewModel.SetStateHelperMessages();

        internal void SetFeeScheduleNameEpMsg(string msg) => EP.SetError(FeeScheduleNameTxb, msg);
        internal void ClearFeeScheduleNameEP() => EP.SetError(FeeScheduleNameTxb, "");

        internal void SetCopyFeeScheduleEP(string msg) => EP.SetError(CopyFeeScheduleDropMenu, msg);
        internal void ClearCopyFeeScheduleEP() => EP.SetError(CopyFeeScheduleDropMenu, "");

        internal void SetUseBlankFeeScheduleEP(string msg) => EP.SetError(UseBlankFeeScheduleTxb, msg);
        internal void ClearUseBlankFeeScheduleEP() => EP.SetError(UseBlankFeeScheduleTxb, "");

        internal void SetSelectFeeScheduleEP(string msg) => EP.SetError(SelectFeeScheduleDropMenu, msg);
        internal void ClearSelectFeeScheduleEP() => EP.SetError(SelectFeeScheduleDropMenu, "");

        internal void SetImportFeeEP(string msg) => EP.SetError(importBrowse, msg);

        private void ImportBrowse_Click(object sender, EventArgs e)
        {
            var result = ImportExportDialogHelper.SelectImportFile();
            if (result.ReturnValue == DialogResult.OK)
            {
                // A file that was chosen but does not exist clears the shown name and returns
                // early, skipping the state refresh.
                if (result.File?.Exists == true)
                {
                    var settings = ImporterExporter.ImportFromFile(result.File.FullName);
                    if (settings != null)
                    {
                        importFilenameTB.Text = System.IO.Path.GetFileName(result.File.FullName);
                        // The parsed settings ride along in Tag for later use, while the text box
                        // shows only the bare file name.
                        importFilenameTB.Tag = settings;
                    }
                    else
                    {
                        importFilenameTB.Text = string.Empty;
                        importFilenameTB.Tag = null;
                    }
                }
                else
                {
                    importFilenameTB.Text = string.Empty;
                    return;
                }
            }
            // Also reached when the dialog is cancelled, refreshing messages with the controls
            // left unchanged.
            newFeeScheduleViewModel.SetStateHelperMessages();
        }
    }
}
