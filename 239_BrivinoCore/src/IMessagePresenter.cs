/*
 * Lets core code show errors, warnings, questions and information built from MessageDetails
 * without depending on a particular UI.
 */
using Brivino.Core.Entities;
using Brivino.Core.UI;

namespace Brivino.Core
{
    public interface IMessagePresenter
    {
        void DisplayErrorMessage(MessageDetails errorDetails);
        /// <summary>
        /// The warning and question calls return a BrivinoDialogResult for the caller to branch on,
        /// while the error and info calls return nothing.
        /// </summary>
        BrivinoDialogResult DisplayWarnMessage(MessageDetails messageDetails);
        BrivinoDialogResult WarnUserWithQuestion(MessageDetails messageDetails);
        void DisplayInfoMessage(MessageDetails messageDetails);
    }
}
