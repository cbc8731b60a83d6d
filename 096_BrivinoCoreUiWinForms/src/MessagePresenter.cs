/*
 * Implements IMessagePresenter by giving each kind of message a fixed button and icon pair on
 * BrivinoMessageBox. Errors and info messages return nothing, while warnings and questions return
 * the user's choice for the caller to act on.
 */
using Brivino.Core.Entities;
using Brivino.Core.UI;

namespace Brivino.Core.Ui.WinForms
{
    public class MessagePresenter : IMessagePresenter
    {
        public void DisplayErrorMessage(MessageDetails errorDetails)
        {
            BrivinoMessageBox.Show(errorDetails, BrivinoMessageBoxButtons.OK, BrivinoMessageBoxIcon.Error);
        }

        /// <summary>
        /// OK and Cancel buttons, so the caller should go ahead only on OK.
        /// </summary>
        public BrivinoDialogResult DisplayWarnMessage(MessageDetails messageDetails)
        {
            return BrivinoMessageBox.Show(messageDetails, BrivinoMessageBoxButtons.OKCancel, BrivinoMessageBoxIcon.Warning);
        }

        public BrivinoDialogResult WarnUserWithQuestion(MessageDetails messageDetails)
        {
            return BrivinoMessageBox.Show(messageDetails, BrivinoMessageBoxButtons.YesNo, BrivinoMessageBoxIcon.Question);
        }

        /// <summary>
        /// No icon and only an OK button, with the details' title as caption.
        /// </summary>
        public void DisplayInfoMessage(MessageDetails messageDetails)
        {
            BrivinoMessageBox.Show(messageDetails);
        }
    }
}
