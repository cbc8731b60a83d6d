/*
 * Turns the consent history model into a view model and hands it to the view for display. The same
 * view object is given to the view model as its invoker, so the view both shows the dialog and
 * serves as the base view model's invoker.
 */
using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.DeliveryMethodDialog
{
    public class LaunchConsentHistoryDialogPresenter
    {
        private readonly IConsentHistoryView consentHistoryView;
        private readonly ICommandFactory commandFactory;

        public LaunchConsentHistoryDialogPresenter(IConsentHistoryView consentHistoryView, ICommandFactory commandFactory)
        {
            this.consentHistoryView = consentHistoryView;
            this.commandFactory = commandFactory;
        }

        public void Present(LaunchConsentHistoryDialogModel model)
        {
            var viewModel = BuildViewModel(model);
            consentHistoryView.View(viewModel);
        }

        /// <summary>
        /// Only the text comes from the model; the invoker and command factory are the ones this
        /// presenter was built with.
        /// </summary>
        private LaunchConsentHistoryDialogViewModel BuildViewModel(LaunchConsentHistoryDialogModel model)
        {
            return new LaunchConsentHistoryDialogViewModel(consentHistoryView, commandFactory)
            {
                ConsentHistoryText = model.ConsentHistoryText
            };
        }
    }
}
