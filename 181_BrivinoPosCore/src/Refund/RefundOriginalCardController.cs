/*
 * Starts a refund to the original card through the refund use case and maps its outcome to a
 * refund result. Approved becomes Success and any other transaction result becomes Error. One
 * overload refunds at the receipt's own amount; the other first lets the use case check a chosen
 * amount.
 */
using System.Collections.Generic;
using Brivino.Core;
using Brivino.Logging;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Refund {
    public class RefundOriginalCardController : IRefundOriginalCardController {
        private readonly RefundUseCase refundUseCase;

        private readonly ILog log = Logging.Logging.MakeLogger(typeof (RefundOriginalCardController));

        public static IFactory<IRefundOriginalCardController> Factory { get; set; }

        public RefundOriginalCardController(RefundUseCase refundUseCase) {
            this.refundUseCase = refundUseCase;
        }

        public ProcessRefundResult Execute(CreditCardReceipt creditCardReceipt, List<Payment> payments, int adjustmentTypeId) {
            // DataId is read for the log before delegating, so a null receipt fails here.
            log.Info(string.Format("Refunding Original Card Executing for id [{0}]", creditCardReceipt.DataId));
            if (refundUseCase.Execute(creditCardReceipt, payments, adjustmentTypeId) != TransactionResultType.Approved) {
                return ProcessRefundResult.Error;
            }
            return ProcessRefundResult.Success;
        }

        /// <summary>
        /// The amount is checked, and may be confirmed with the user, inside the use case; a
        /// declined prompt or a bad amount also comes back as Error.
        /// </summary>
        public ProcessRefundResult Execute(decimal amount, CreditCardReceipt creditCardReceipt, List<Payment> payments, int adjustmentTypeId) {
            log.Info(string.Format("Refunding Original Card Executing for id [{0}]", creditCardReceipt.DataId));
            if (refundUseCase.Execute(amount, creditCardReceipt, payments, adjustmentTypeId) != TransactionResultType.Approved) {
                return ProcessRefundResult.Error;
            }
            return ProcessRefundResult.Success;
        }
    }
}
