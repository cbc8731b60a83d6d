/*
 * Configures the kernel that resolves the controller listing payment agreements whose credit cards
 * are still to be processed. Only the view and presenter are bound, and the controller is
 * requested as a concrete class, which Ninject can construct without an interface binding.
 */
namespace Pelnero.Common.Main.Factories
{
    using Pelnero.DorroRix.Core.PaymentAgreements;
    using Pelnero.DorroRix.Gui.WinForms;
    using Brivino.Core;

    public class ShowCreditCardPaymentAgreementsToProcessControllerFactory : NinjectFactory<ShowCreditCardPaymentAgreementsToProcessController>, IFactory<ShowCreditCardPaymentAgreementsToProcessController>
    {
        protected override void Configure()
        {
            this.Kernel.Bind<IShowCreditCardPaymentAgreementsToProcessView>().To<PaymentAgreementsWithCreditCardsToProcess>();
            this.Kernel.Bind<IShowCreditCardPaymentAgreementsToProcessPresenter>().To<ShowCreditCardPaymentAgreementsToProcessPresenter>();
        }
    }
}
