/*
 * View model for the consent history dialog, holding only the text to display. The parameterless
 * constructor passes a null invoker and leaves the command factory unset.
 */
using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.DeliveryMethodDialog
{
    public class LaunchConsentHistoryDialogViewModel : BaseViewModel
    {
        public LaunchConsentHistoryDialogViewModel(IInvoker invoker, ICommandFactory commandFactory) : base(invoker)
        {
            CommandFactory = commandFactory;
        }

        public LaunchConsentHistoryDialogViewModel() : base(null)
        {
        }

        public string ConsentHistoryText { get; set; }
    }
}
