using Brivino.Core.Entities;
using Brivino.Core.UI;
using System.Windows;

namespace Brivino.Core.Ui.Wpf
{
    public class MessagePresenter : IMessagePresenter
    {
        public void DisplayErrorMessage(MessageDetails errorDetails)
            => BrivinoMessageBox.Show(errorDetails, BrivinoMessageBoxButtons.OK, BrivinoMessageBoxIcon.Error);

        /// <summary>
        /// OK and Cancel are returned as Brivino results so the caller can decide whether to go
        /// on.
        /// </summary>
        public BrivinoDialogResult DisplayWarnMessage(MessageDetails messageDetails)
            => BrivinoMessageBox.Show(messageDetails, BrivinoMessageBoxButtons.OKCancel, BrivinoMessageBoxIcon.Warning);

        public BrivinoDialogResult WarnUserWithQuestion(MessageDetails messageDetails) 
            => BrivinoMessageBox.Show(messageDetails, BrivinoMessageBoxButtons.YesNo, BrivinoMessageBoxIcon.Question);

        /// <summary>
        /// Uses the plain overload, which shows OK only, shows no icon and returns no result.
        /// </summary>
        public void DisplayInfoMessage(MessageDetails messageDetails)
            => BrivinoMessageBox.Show(messageDetails);
    }
}
