/*
 * Loads a credit card receipt, the payments linked to it and the charge-type adjustment types. It
 * checks that a void or refund is allowed, then shows the receipt detail. When the check fails,
 * the validator's message is shown; when any step throws, the error is logged and a void or refund
 * error message is shown. Both paths return Cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.CreditCardTransactionReceipt;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Purchase;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.ReceiptDetail {
    public class ReceiptDetailUseCase {
        private readonly ICreditCardReceiptDao creditCardReceiptDao;
        private readonly IPaymentDao paymentDao;
        private readonly IAdjustmentDao adjustmentDao;
        private readonly IMessagePresenter messagePresenter;
        private readonly IReceiptDetailPresenter receiptDetailPresenter;
        private readonly IPosFeatureFlipperDao featureFlipperDao;
        private readonly IValidateVoidRefundService validateRefundService;

        private readonly ILog log = Logging.Logging.MakeLogger(typeof (ReceiptDetailUseCase));

        public ReceiptDetailUseCase(ICreditCardReceiptDao creditCardReceiptDao, IPaymentDao paymentDao, IAdjustmentDao adjustmentDao, IMessagePresenter messagePresenter,
                                         IReceiptDetailPresenter receiptDetailPresenter, IPosFeatureFlipperDao featureFlipperDao, IValidateVoidRefundService validateRefundService) {
            this.validateRefundService = validateRefundService;
            this.featureFlipperDao = featureFlipperDao;
            this.creditCardReceiptDao = creditCardReceiptDao;
            this.paymentDao = paymentDao;
            this.adjustmentDao = adjustmentDao;
            this.messagePresenter = messagePresenter;
            this.receiptDetailPresenter = receiptDetailPresenter;
        }

        /// <summary>
        /// Returns the presenter's result only when the receipt passes validation; every other path
        /// ends in Cancel.
        /// </summary>
        public ViewReceiptResult ExecuteReceiptView(CreditCardTransactionType type, IDataId dataId) {
            try {
                var creditCardReceipt = creditCardReceiptDao.ReadCreditCardReceipt(dataId);
                var linkedPayments = paymentDao.LoadPaymentsForCreditCardReceipt(dataId);
                // Only charge-type adjustment types are offered to the detail view.
                var adjustmentTypes = adjustmentDao.LoadAdjustmentTypes().Where(adj => adj.IsChargeType).ToList();

                // An invalid receipt already had its message shown inside ReceiptIsValid, so
                // execution falls through to Cancel.
                if (ReceiptIsValid(type, creditCardReceipt, linkedPayments)) {
                    return receiptDetailPresenter.ShowReceiptDetail(type, creditCardReceipt, linkedPayments, adjustmentTypes);
                }
            }
            catch (Exception e) {
                log.Error(string.Format("An error occurred loading receipt or payment detail for [{0}]: [{1}]", type, e));
                // The message wording depends on the type: Void gets the voiding text, any other
                // type gets the refunding text.
                messagePresenter.DisplayErrorMessage(new MessageDetails {Title = BrivinoProductFactory.ApplicationName, Message = type == CreditCardTransactionType.Void
                                                                                                                ? "An error occurred voiding payment"
                                                                                                                : "An error occurred refunding payment"});
            }
            return ViewReceiptResult.Cancel;
        }

        /// <summary>
        /// Passes the receipt, the type and the absolute payment total to the validator. An invalid
        /// result shows the validator's own message as information rather than an error.
        /// </summary>
        private bool ReceiptIsValid(CreditCardTransactionType type, CreditCardReceipt receipt, List<Payment> payments) {
            log.Info("Validating Receipt is valid for void/refund");
            var result = validateRefundService.IsValid(receipt, type, GetPaymentSum(payments));
            if (!result.IsValid)
            {
                messagePresenter.DisplayInfoMessage(result.ErrorMessageDetails);
            }
            return result.IsValid;
        }

        private decimal GetPaymentSum(List<Payment> payments)
        {
            // Signs are netted before the absolute value is taken: payments of -30 and -20 give
            // 50, payments of 40 and -10 give 30. An empty list gives 0.
            return Math.Abs(payments.Sum(p => p.Amount));
        }
    }
}
