/*
 * Starts payment agreement processing. The list overload first points the update status presenter
 * at the given view model, then passes that presenter to the use case as IUpdateStatus, so each
 * result flows presenter to view model. The single-agreement overload reports straight to the
 * caller's IUpdateStatus.
 */
using Pelnero.Common.Entities;
using Brivino.Core;
using System.Collections.Generic;

namespace Pelnero.DorroRix.Core.PaymentAgreements {
    public class ProcessListOfPaymentAgreementsController {

        private readonly ProcessListOfPaymentAgreementsUseCase processListOfPaymentAgreementsUseCase;
        private readonly IUpdateStatusPresenter updateStatusPresenter;
        public static IFactory<ProcessListOfPaymentAgreementsController> Factory { get; set; }

        public ProcessListOfPaymentAgreementsController(ProcessListOfPaymentAgreementsUseCase useCase, IUpdateStatusPresenter updateStatusPresenter) {
            processListOfPaymentAgreementsUseCase = useCase;
            this.updateStatusPresenter = updateStatusPresenter;
        }

        public void Execute(List<PaymentAgreementToProcess> paymentAgreementsToProcess, IUpdateStatusViewModel viewModel) {
            this.updateStatusPresenter.SetViewModel(viewModel);
            // The cast throws InvalidCastException if the injected presenter does not also
            // implement IUpdateStatus.
            processListOfPaymentAgreementsUseCase.Execute(paymentAgreementsToProcess, (IUpdateStatus)updateStatusPresenter);
        }

        public void Execute(PaymentAgreementToProcess paymentAgreementsToProcess, IUpdateStatus updateStatus) {
            processListOfPaymentAgreementsUseCase.Execute(paymentAgreementsToProcess, updateStatus);
        }
    }
}
