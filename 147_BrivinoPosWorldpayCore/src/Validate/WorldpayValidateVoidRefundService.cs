/*
 * Checks whether a stored credit card receipt may be voided or refunded, returning either IsValid
 * true or an invalid response with user-facing message details worded by transaction type.
 */
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.ReceiptDetail;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Worldpay.Core.Validate
{
    public class WorldpayValidateVoidRefundService: IValidateVoidRefundService
    {
        readonly ILog log = Logging.Logging.MakeLogger(typeof(WorldpayValidateVoidRefundService));

        public ValidateVoidRefundResponse IsValid(CreditCardReceipt creditCardReceipt, CreditCardTransactionType type, decimal amount)
        {
            log.Info("Validating Receipt is valid for void/refund");

            // The amount is checked first, so a receipt with both a wrong amount and another
            // provider reports the amount error. The decimals must be equal: 25.00 against 25
            // passes, 24.99 does not.
            return creditCardReceipt.Amount != amount ? ShowPaymentAmountInvalidMessage(type) : creditCardReceipt.PosProvider != PosProvider.Worldpay ? ShowInvalidPosProviderMessage(type) :
                       new ValidateVoidRefundResponse
                       {
                           IsValid = true
                       };
        }

        /// <summary>
        /// A Void gets the "cannot be voided" wording; every other type, refund included, gets the
        /// refund wording, and both carry an Enter Adjustment action step.
        /// </summary>
        ValidateVoidRefundResponse ShowInvalidPosProviderMessage(CreditCardTransactionType type)
        {
            log.Error("Receipt is not valid for void/refund, POS Provider does not match");
            return new ValidateVoidRefundResponse
            {
                IsValid = false,
                ErrorMessageDetails = new MessageDetails
                {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = type == CreditCardTransactionType.Void 
                        ? 
                            "This credit card payment was processed using a merchant account that is no longer configured for use on this system and therefore cannot be voided." 
                        : 
                            "This credit card payment was processed using a merchant account that is no longer configured for use on this system and therefore cannot be refunded.",
                    ActionStep = "An independent refund can instead be processed for this account from the Enter Adjustment window."
                }
            };
        }

        /// <summary>
        /// Unlike the provider message, this one sets no ActionStep, because its text already asks
        /// for the amounts to be corrected and the operation retried; any type other than Void gets
        /// the refund text.
        /// </summary>
        ValidateVoidRefundResponse ShowPaymentAmountInvalidMessage(CreditCardTransactionType type)
        {
            log.Error("Payment amount does not agree with original transaction amount");
            return new ValidateVoidRefundResponse
            {
                IsValid = false,
                ErrorMessageDetails = new MessageDetails
                {
                    Title = BrivinoProductFactory.ApplicationName,
                    Message = type == CreditCardTransactionType.Void 
                        ? 
                            "This void cannot be processed because the amount specified for the void differs from the amount of the original payment. This may be the result of modified payment amount(s), incorrectly split payments, or the deletion of a split payment portion. Please correct the payment amount(s) and retry the void.":
                            "This refund cannot be processed because the amount specified for the refund differs from the amount of the original payment. This may be the result of modified payment amount(s), incorrectly split payments, or the deletion of a split payment portion. Please correct the payment amount(s) and retry the refund." 
                }
            };
        }
    }
}
