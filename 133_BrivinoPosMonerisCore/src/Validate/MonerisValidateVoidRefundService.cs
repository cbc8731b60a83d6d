/*
 * Decides whether a credit card receipt may be voided or refunded with Moneris. Checks run in a
 * fixed order and the first failure wins: the amount must equal the receipt amount exactly, a
 * refund must not predate the 90-day cutoff, and the receipt's provider must be Moneris. Each
 * failure returns IsValid false with message details whose wording depends on whether the request
 * is a void or a refund.
 */
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.ReceiptDetail;
using Brivino.Pos.Entities;
using System;

namespace Brivino.Pos.Moneris.Core.Validate
{
    public class MonerisValidateVoidRefundService : IValidateVoidRefundService
    {
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(MonerisValidateVoidRefundService));

        public ValidateVoidRefundResponse IsValid(CreditCardReceipt creditCardReceipt,
            CreditCardTransactionType type, decimal amount)
        {
            log.Info("Validating Receipt is valid for void/refund");
            // Amount is checked first, so a mismatched receipt from another provider gets the
            // amount message, not the provider one.
            if (creditCardReceipt.Amount != amount)
            {
                return ShowVoidInvalidMessage(type);
            }
            else if (RefundIsWithinDateRange(type, creditCardReceipt))
            {
                // A true result from RefundIsWithinDateRange means the receipt predates the
                // cutoff, and the refund is rejected.
                return ShowRefundInvalidPassed90Days();
            }
            else if (PosProvider.Moneris != creditCardReceipt.PosProvider)
            {
                return ShowInvalidPosProviderMessage(type);
            }
            // All three checks passed; ErrorMessageDetails is left unset.
            return new ValidateVoidRefundResponse
            {
                IsValid = true
            };
        }

        /// <summary>
        /// Only refunds are date-checked; voids always return false here. The cutoff is midnight of
        /// today's local date minus 90 days. For a refund checked on day D, a receipt from day D-90
        /// passes at any time of day, while one from day D-91 fails.
        /// </summary>
        private bool RefundIsWithinDateRange(CreditCardTransactionType type, CreditCardReceipt creditCardReceipt)
        {
            if (type == CreditCardTransactionType.Refund)
            {
                return creditCardReceipt.TransactionDateTime < DateTime.Now.Date.AddDays(-90);
            }
            return false;
        }

        /// <summary>
        /// Message and action step differ for void and refund; both point to an independent refund
        /// from the Enter Adjustment window instead.
        /// </summary>
        private ValidateVoidRefundResponse ShowInvalidPosProviderMessage(CreditCardTransactionType type)
        {
            log.Error("Receipt is not valid for void/refund, POS Provider does not match");
            return new ValidateVoidRefundResponse
            {
                IsValid = false,
                ErrorMessageDetails = new MessageDetails
                {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = type == CreditCardTransactionType.Void
                            ? "This credit card payment was processed using a merchant account that is no longer configured for use on this system and therefore cannot be voided."
                            : "This credit card payment was processed using a merchant account that is no longer configured for use on this system and therefore cannot be refunded.",
                    ActionStep = type == CreditCardTransactionType.Void
                            ? "Wait 24 hours and process an independent refund for this account from the Enter Adjustment window."
                            : "An independent refund can instead be processed for this account from the Enter Adjustment window."
                }
            };
        }

        /// <summary>
        /// Used for amount mismatches; unlike the other two failures, it logs nothing and sets no
        /// ActionStep.
        /// </summary>
        private ValidateVoidRefundResponse ShowVoidInvalidMessage(CreditCardTransactionType type)
        {
            return new ValidateVoidRefundResponse
            {
                IsValid = false,
                ErrorMessageDetails = new MessageDetails
                {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = type == CreditCardTransactionType.Void
                            ? "This void cannot be processed because the amount specified for the void differs from the amount of the original payment. This may be the result of modified payment amount(s), incorrectly split payments, or the deletion of a split payment portion. Please correct the payment amount(s) and retry the void."
                            : "This refund cannot be processed because the amount specified for the refund differs from the amount of the original payment. This may be the result of modified payment amount(s), incorrectly split payments, or the deletion of a split payment portion. Please correct the payment amount(s) and retry the refund."
                }
            };
        }

        /// <summary>
        /// Reachable only for refunds, so its text speaks of refunds alone.
        /// </summary>
        private ValidateVoidRefundResponse ShowRefundInvalidPassed90Days()
        {
            log.Error("Receipt is not valid for void/refund, failed 90 days test");
            return new ValidateVoidRefundResponse
            {
                IsValid = false,
                ErrorMessageDetails = new MessageDetails
                {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = "This credit card payment was processed more than 90 days ago and can no longer be refunded.\r\n\r\nTo process an independent refund for this account instead, select a charge (+) adjustment type from the Enter Adjustment window and choose Process Card."
                }
            };
        }
    }
}
