using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Snapshot.Classes;

namespace Rallato.Snapshot
{
    public partial class SnapshotMainForm : Form
    {
        /// <summary>
        /// The installation information
        /// </summary>
        private InstallationInfo installInfo = null;

        /// <summary>
        /// The list sorter
        /// </summary>
        private SnapshotListItemSorter m_ListSorter = new SnapshotListItemSorter();
        /// <summary>
        /// The client functions
        /// </summary>
        private ClientFunctions clientFunctions;

        /// <inheritdoc />
        /// <summary>
        /// Initializes a new instance of the <see cref="SnapshotMainForm" /> class.
        /// </summary>
        /// <param name="info">The information.</param>
        public SnapshotMainForm(InstallationInfo info, ClientFunctions clientFunctions)
        {
            // The designer adds three placeholder rows; ProcessSnapsotFiles clears them, so it
            // must run before the form is shown.
            this.InitializeComponent();
            this.m_ListSorter.SortColumn = 0;
            this.m_ListSorter.ListSortOrder = SortOrder.Ascending;
            // Sorting starts on the date column, ascending, matching the sorter's own defaults so
            // the first column click reverses it.
            this.SShotListView.ListViewItemSorter = this.m_ListSorter;
            this.installInfo = info;
            this.clientFunctions = clientFunctions;

            this.wkstname.Text = this.installInfo.ClientWkstnName;
            this.dbserver.Text = this.installInfo.ServerName;
            this.commonfolder.Text = this.installInfo.COMMONPath;
            this.dtxver.Text = this.installInfo.RALLATODataVer;
            this.RallatoVerLabel.Text = "Current Database Version:";
            this.Text = this.installInfo.Caption;
            // Width 0 hides the fifth column while its subitems stay in place, so later column
            // indexes are unchanged.
            this.columnHeader5.Width = 0;
            this.columnHeader5.Text = "";

            // Without a shared folder path there is nowhere to store a new snapshot, so creation
            // is blocked; restore and delete still depend on the list.
            if (string.IsNullOrWhiteSpace(this.installInfo.COMMONPath))
            {
                this.CreateSShotButton.Enabled = false;
            }
            this.ProcessSnapsotFiles();
            // On a failed validation focus goes to Close, so pressing Enter leaves instead of
            // acting on the list.
            if (this.installInfo.DialogExit == DialogExitType.FAIL)
            {
                this.CloseButton.Select();
                this.CloseButton.Focus();
            }
            else
            {
                this.SShotListView.Select();
                this.SShotListView.Focus();
            }
        }

        #region Private Event Methods

        /// <summary>
        /// Handles the Click event of the CommonDirButton control.
        /// Opens explorer to directory holding the server's saved snapshots.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void CommonDirButton_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", this.installInfo.COMMONPath);
        }

        /// <summary>
        /// Handles the Click event of the CreateSShotButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void CreateSShotButton_Click(object sender, EventArgs e)
        {
            var sshotcreate = new SShotCreate(this.installInfo);
            sshotcreate.ShowDialog();
            // The create dialog reports the user's choice through installInfo.DialogExit rather
            // than its own DialogResult; only Accept starts the work.
            if (this.installInfo.DialogExit == DialogExitType.SUCCESS)
            {
                this.installInfo.ExecuteType = DSFtype.CREATE;
                var s = new SShotProgressBar(this.installInfo, this.clientFunctions);
                s.ShowDialog();
            }
            // The list and free space are reloaded even after a cancel, so the view matches the
            // server.
            this.ProcessSnapsotFiles();
        }

        /// <summary>
        /// Handles the Click event of the RestoreButton control.
        /// Processes request to restore the database snapshot selected in the listview.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void RestoreButton_Click(object sender, EventArgs e)
        {
            // This may set DialogExit to Exit, in which case the restore is abandoned before
            // SShotRestore opens.
            var previousExit = this.installInfo.DialogExit;
            this.installInfo.DialogExit = DialogExitType.NONE;
            this.ValidateWorkstation();
            if (this.installInfo.DialogExit == DialogExitType.Exit)
            {
                return;
            }
            this.installInfo.DialogExit = previousExit;
            var restorable = new SShotRestore(this.installInfo);
            restorable.ShowDialog();
            if (this.installInfo.DialogExit == DialogExitType.SUCCESS)
            {
                // A snapshot of the current state is taken before the restore starts, so the
                // restore can itself be undone.
                this.clientFunctions.CreatePreRestoreSnapshot();
                this.installInfo.ExecuteType = DSFtype.RESTORE;
                var s = new SShotProgressBar(this.installInfo, this.clientFunctions);                s.ShowDialog();
            }

            this.ProcessSnapsotFiles();
            // Reloading clears the selection, so the buttons and Selecteditem must be reset or
            // they would point at a row that no longer exists.
            this.UpdateButtonState();
        }
        /// <summary>
        /// Handles the Click event of the DeleteButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            // ExecuteType is set before the dialog opens, unlike create and restore, so
            // SShotDelete can see which operation it serves.
            this.installInfo.ExecuteType = DSFtype.DELETE;
            var s = new SShotDelete(this.installInfo);
            s.ShowDialog();

            if (this.installInfo.DialogExit == DialogExitType.SUCCESS)
            {
                this.clientFunctions.DeleteDSF();
            }

            this.ProcessSnapsotFiles();
            this.UpdateButtonState();
        }

        /// <summary>
        /// Handles the Click event of the CloseButton control.
        /// Exits program immediately. 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.installInfo.DialogExit = DialogExitType.Exit;
            this.Close();
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the SShotListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void SShotListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateButtonState();
            // The list has MultiSelect off, so this normally never fires; if it does,
            // UpdateButtonState has already taken the first item.
            if (this.SShotListView.SelectedIndices.Count > 1)
            {
                this.installInfo.ShowError("There are more than 1 items selected.\nOnly the first one in the list will be used.");
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the Wkstname control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void Wkstname_TextChanged(object sender, EventArgs e)
        {
            // The tooltip shows the full name only when the text is wider than the box.
            if (this.wkstname.PreferredSize.Width > this.wkstname.Width)
            {
                this.toolTips.SetToolTip(this.wkstname, this.wkstname.Text);
            }
            else
            {
                this.toolTips.SetToolTip(this.wkstname, "");
            }
        }

        #endregion

        #region Private Helper Methods

        /// <summary>
        /// Processes the saved snapsot files.
        /// </summary>
        private void ProcessSnapsotFiles()
        {
            var clientserverreq = new ClientToServerRequests(this.installInfo);
            var listviewitems = new List<ListViewItem>();
            listviewitems = clientserverreq.RequestServerSSList(listviewitems);
            this.SShotListView.Items.Clear();
            this.SShotListView.Items.AddRange(listviewitems.ToArray());
            this.freespace.Text = ClientToServerRequests.GetFormattedServerHDSpace(ref this.installInfo);
            this.DSFdrivelabel.Text = this.installInfo.DSFDrive;
        }

        /// <summary>
        /// Validates the workstation.
        /// </summary>
        private void ValidateWorkstation()
        {
            // Tag is expected to be a string array with the creating workstation name at index 3;
            // a shorter or missing tag throws here.
            var tagValues = this.installInfo.Selecteditem.Tag as string[];
            if (!this.installInfo.ClientWkstnName.Equals(tagValues[3]))
            {
                var message = "The database snapshot selected to be restored was created on a different computer, named " + tagValues[3] + ".\n\nDo you wish to continue restoring the snapshot?\n\nClick 'Yes' to restore the database snapshot.\nClick 'No' to abort and exit.\n";
                var dialogResult = MessageBox.Show(
                    message,
                    this.installInfo.Caption,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button1);
                this.installInfo.LogMessage(message, true);
                this.installInfo.LogMessage("User selected " + dialogResult.ToString(), true);
                if (dialogResult == DialogResult.No)
                {
                    this.installInfo.DialogExit = DialogExitType.Exit;
                }
            }
        }

        /// <summary>
        /// Handles the ColumnClick event of the SShotListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ColumnClickEventArgs" /> instance containing the event data.</param>
        private void SShotListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the current column again flips the order; a new column always starts
            // ascending.
            if (e.Column == this.m_ListSorter.SortColumn)
            {
                this.m_ListSorter.ListSortOrder = this.m_ListSorter.ListSortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                this.m_ListSorter.SortColumn = e.Column;
                this.m_ListSorter.ListSortOrder = SortOrder.Ascending;
            }
            this.SShotListView.Sort();
        }

        /// <summary>
        /// Updates the state of the button.
        /// </summary>
        private void UpdateButtonState()
        {
            if (this.SShotListView.SelectedItems.Count > 0)
            {
                // A clone is stored so that clearing the list on reload leaves installInfo with a
                // detached copy.
                this.installInfo.Selecteditem = this.SShotListView.SelectedItems[0].Clone() as ListViewItem;
                this.RestoreButton.Enabled = true;
                this.DeleteButton.Enabled = true;
            }
            else
            {
                this.installInfo.Selecteditem = null;
                this.RestoreButton.Enabled = false;
                this.DeleteButton.Enabled = false;
            }
        }
        #endregion
    }
}
