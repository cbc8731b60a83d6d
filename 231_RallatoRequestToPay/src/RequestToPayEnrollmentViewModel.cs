/*
 * Backs the prompt shown to users who are not yet set up for text-to-pay. Its setup command opens
 * the payment settings screen on a fixed tab and then closes the prompt. The command is built
 * once, on first read, through CommandFactory and takes the closable view as its parameter.
 */
using Pelnero.BillingStatements.Settings;
using Brivino.Gui.Mvvm;
using System.Windows.Input;

namespace Rallato.RequestToPay
{
    public class RequestToPayEnrollmentViewModel: BaseViewModel
    {
        public RequestToPayEnrollmentViewModel(IInvoker invoker, ICommandFactory commandFactory)
            : base(invoker)
        {
            CommandFactory = commandFactory;
        }
        public RequestToPayEnrollmentViewModel()
            : base(null)
        { }

        const int TEXT_TO_PAY_TAB = 4;

        private ICommand setupCommand;
        public ICommand SetupCommand
        {
            get
            {
                return setupCommand ?? (setupCommand = CommandFactory.Make<IClosable>(SetupRequestToPay));
            }
        }
        /// <summary>
        /// Settings are opened before the prompt closes, so the prompt stays up until the
        /// controller's Execute returns.
        /// </summary>
        public void SetupRequestToPay(IClosable view)
        {
            var controller = LaunchPaymentSettingsController.Factory.Make();
            controller.Execute(TEXT_TO_PAY_TAB);
            view.CloseView();
        }
    }
}
