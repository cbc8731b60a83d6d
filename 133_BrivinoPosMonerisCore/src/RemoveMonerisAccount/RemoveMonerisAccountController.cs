/*
 * Asks the user to confirm removing the Moneris store account, and only on a Yes answer has the
 * removal use case clear the stored account. The result tells the caller whether anything was
 * removed, so it can reset its own view state.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Moneris.Core.RemoveMonerisAccount
{
    public class RemoveMonerisAccountController
    {
        /// <summary>
        /// Static factory the settings view model uses to obtain this controller.
        /// </summary>
        public static IFactory<RemoveMonerisAccountController> Factory { get; set; }

        public enum RemoveMonerisAccountResult
        {
            Removed,
            NotRemoved,
        }

        private readonly IMessagePresenter messagePresenter;
        private readonly RemoveMonerisAccountUseCase removeMonerisAccountUseCase;


        public RemoveMonerisAccountController(IMessagePresenter messagePresenter, RemoveMonerisAccountUseCase removeMonerisAccountUseCase)
        {
            this.messagePresenter = messagePresenter;
            this.removeMonerisAccountUseCase = removeMonerisAccountUseCase;
        }

        public RemoveMonerisAccountResult Execute()
        {
            // Yes is the only answer that leads to removal; any other dialog result returns
            // NotRemoved and leaves the settings untouched.
            var userSelectedResult = messagePresenter.WarnUserWithQuestion(CreateWarningMessageDetails());
            if (BrivinoDialogResult.Yes == userSelectedResult)
            {
                removeMonerisAccountUseCase.RemoveMonerisAccount();
                return RemoveMonerisAccountResult.Removed;
            }
            return RemoveMonerisAccountResult.NotRemoved;
        }

        /// <summary>
        /// The warning says that the linked PINpads go with the store ID, which matches the use
        /// case replacing the terminal IDs with an empty set.
        /// </summary>
        private static MessageDetails CreateWarningMessageDetails()
        {
            return new MessageDetails
            {
                Title = BrivinoProductFactory.ApplicationName,
                Message =
@"By removing the Store ID, all of the PINpad devices associated with the store will be removed as well. This cannot be undone. All of the devices will need to be setup again before processing transactions.",
                ActionStep =
                    "Do you want to remove the Store ID and all associated PINpad devices?"
            };
        }
    }
}
