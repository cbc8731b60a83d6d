/*
 * Turns a MessageDetails into a MessageViewModel and hands it to the injected IMessageView. Each
 * public method picks an icon and a button set: error and info get OK, the warning gets OK/Cancel,
 * and the question gets Yes/No. Title, Message and ActionStep are copied unchanged into every
 * model. The two methods that return a BrivinoDialogResult read the model's Result after View
 * returns, so their answer only reflects the user's choice if View returns after a button handler
 * on the model has run.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;

namespace Brivino.Pos.Core.Message
{
    public class MessagePresenter : IMessagePresenter
    {
        private readonly IMessageView messageView;

        public MessagePresenter(IMessageView messageView)
        {
            this.messageView = messageView;
        }

        public void DisplayErrorMessage(MessageDetails errorDetails)
        {
            var viewModel = CreateErrorViewModel(errorDetails);
            messageView.View(viewModel);
        }

        private MessageViewModel CreateErrorViewModel(MessageDetails messageDetails)
        {
            // messageView is also passed to the model's constructor as its IInvoker, so the same
            // view both displays the model and is the invoker its base class is built with.
            return new MessageViewModel(messageView)
            {
                ErrorMessage = messageDetails.Message,
                ActionStep = messageDetails.ActionStep,
                MessageBoxIcon = BrivinoMessageBoxIcon.Error,
                MessageBoxButtons = BrivinoMessageBoxButtons.OK,
                Title = messageDetails.Title,
            };
        }

        /// <summary>
        /// Shows an OK/Cancel warning and returns Ok or Cancel as set by whichever handler on the
        /// model the view invoked.
        /// </summary>
        public BrivinoDialogResult DisplayWarnMessage(MessageDetails messageDetails)
        {
            var viewModel = CreateWarningViewModel(messageDetails);
            messageView.View(viewModel);

            // Result is default(BrivinoDialogResult) unless a button handler on the model ran
            // before View returned.
            return viewModel.Result;
        }

        private MessageViewModel CreateWarningViewModel(MessageDetails messageDetails)
        {
            return new MessageViewModel(messageView)
            {
                ErrorMessage = messageDetails.Message,
                ActionStep = messageDetails.ActionStep,
                MessageBoxIcon = BrivinoMessageBoxIcon.Warning,
                MessageBoxButtons = BrivinoMessageBoxButtons.OKCancel,
                Title = messageDetails.Title,
            };
        }

        /// <summary>
        /// Same flow as the warning, but with Yes/No buttons, so the expected answers are Yes or No
        /// from the model's Yes and No commands.
        /// </summary>
        public BrivinoDialogResult WarnUserWithQuestion(MessageDetails messageDetails)
        {
            var viewModel = CreateWarnWithQuestionViewModel(messageDetails);
            messageView.View(viewModel);

            return viewModel.Result;
        }

        private MessageViewModel CreateWarnWithQuestionViewModel(MessageDetails messageDetails)
        {
            return new MessageViewModel(messageView)
            {
                ErrorMessage = messageDetails.Message,
                ActionStep = messageDetails.ActionStep,
                MessageBoxIcon = BrivinoMessageBoxIcon.Warning,
                MessageBoxButtons = BrivinoMessageBoxButtons.YesNo,
                Title = messageDetails.Title,
            };
        }

        /// <summary>
        /// Unlike the warning variants, no result is read back, because an OK-only box offers no
        /// choice.
        /// </summary>
        public void DisplayInfoMessage(MessageDetails messageDetails)
        {
            var viewModel = CreateInfoViewModel(messageDetails);
            messageView.View(viewModel);
        }

        private MessageViewModel CreateInfoViewModel(MessageDetails messageDetails)
        {
            return new MessageViewModel(messageView)
            {
                ErrorMessage = messageDetails.Message,
                ActionStep = messageDetails.ActionStep,
                MessageBoxIcon = BrivinoMessageBoxIcon.Information,
                MessageBoxButtons = BrivinoMessageBoxButtons.OK,
                Title = messageDetails.Title,
            };
        }
    }
}
