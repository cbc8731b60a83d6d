#region

using System;
using System.Windows.Forms;
using Rallato.Snapshot.Classes;
using Rallato.Snapshot.Properties;

#endregion

namespace Rallato.Snapshot
{
    /// <summary>
    ///     Delete Snapshot form.
    ///     This form is displayed when the Delete button is clicked in the Snapshot.exe UI.
    ///     A valid pass key is required to delete.
    ///     Contains code; see also the form's designer partial class for other controls and code.
    /// </summary>
    public partial class SShotDelete : Form
    {
        #region Class data members

        private InstallationInfo installInfo;

        #endregion

        #region Constructor

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="info">Pointer to global information object</param>
        public SShotDelete(InstallationInfo info)
        {
            InitializeComponent();
            installInfo = info;

            // Replaces the designer's label text at runtime, so edit the wording here and not in
            // the designer.
            label2.Text = "A passkey is required to use this utility.  Please contact Pelnero Support.";
            Text = installInfo.Caption + " - Delete";
            // Delete starts disabled and is enabled only by Passkey_TextChanged once enough
            // characters are typed.
            DeleteSShotButton.Enabled = false;
            CancelSShotButton.Enabled = true;

            SShotListView.Items.Clear();
            SShotListView.Items.Add(installInfo.Selecteditem);

            // Clears the designer's placeholder text. This raises TextChanged, which leaves Delete
            // disabled for an empty box.
            passkey.Text = string.Empty;
            passkey.Focus();
        }

        #endregion

        #region Events Handlers

        /// <summary>
        ///     Enable/Disable appropriate buttons.  User must enter a valid 8-byte password and hit Delete.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Passkey_TextChanged(object sender, EventArgs e)
        {
            // Length is only a gate for the button, and the real check is PassKeyGood on click.
            // For example, 7 characters keep Delete disabled, while 8 or more enable it even if
            // the key is wrong.
            DeleteSShotButton.Enabled = passkey.Text.Length >= 8;
        }

        /// <summary>
        ///     Execute if user clicks Delete button.
        ///     Pass key must be valid or a popup warning is displayed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteSShotButton_Click(object sender, EventArgs e)
        {
            if (installInfo.PassKeyGood(passkey.Text, DSFtype.DELETE))
            {
                // Password looks ok, do the Delete
                installInfo.LogMessage("A valid passkey was entered: Delete snapshot.", true);

                // Both values are set before Close so the caller sees Normal/Delete once the
                // dialog returns.
                installInfo.DialogExit = DialogExitType.SUCCESS;
                installInfo.ExecuteType = DSFtype.DELETE;

                // Get rid of dialog window and continue the Delete operation
                Close();
            }
            else
            {
                // Invalid password; popup message window, clear Password data member and set focus for a retry
                // Just make main window topmost and back.
                installInfo.ShowError("An invalid passkey has been entered. Please enter a valid passkey.");
                // Emptying the box fires TextChanged, which disables Delete again until a new key
                // is typed.
                passkey.Text = string.Empty;
                passkey.Focus();
                // Toggling TopMost brings this dialog back in front after the error popup without
                // leaving it pinned on top.
                TopMost = true;
                TopMost = false;
            }
        }

        /// <summary>
        ///     Execute if Cancel button is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelSShotButton_Click(object sender, EventArgs e)
        {
            // Close the dialog window and abort the operation.
            installInfo.DialogExit = DialogExitType.ABORT;
            // The caller treats Abort as "do not delete"; nothing else is changed here.
            Close();
        }

        #endregion
    }
}
