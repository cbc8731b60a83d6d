/*
 * Turns an IMonerisGatewayReceipt into a TransactionReceiptResponse, using parsing and message
 * helpers inherited from ReceiptConverter. The result depends on two fields, each counted as
 * missing when null, empty or the text "null". When both reference number and response code are
 * present, the result is a full Approved or NotApproved receipt. A reference number without a
 * response code gives a Timeout with an unknown-status message. A null receipt or a missing
 * reference number raises MonerisGatewayException, which Convert catches like any other exception
 * and returns as an error-only response.
 */
using System;
using Brivino.Core.Entities;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.ResponseMessages;

namespace Brivino.Pos.Moneris.Terminals.MonerisGateway
{
    /// <summary>
    /// Converts the Moneris Gateway Receipt into the proPOS Receipt
    /// </summary>
    public class MonerisGatewayReceiptConverter : ReceiptConverter
    {
        public MonerisGatewayReceiptConverter(ResponseMessagesService responseMessageService) : base(responseMessageService)
        {
        }

        public TransactionReceiptResponse Convert(IMonerisGatewayReceipt receipt)
        {
            try
            {
                return BuildTransactionReceiptResponse(receipt);
            }
            catch (Exception ex)
            {
                var errorMessage = new MessageDetails()
                {
                    Message = ex.Message,
                    ActionStep = string.Empty,
                    Title = BrivinoProductFactory.ApplicationName
                };

                // Only ErrorMessageDetails is set, so ResultType, ResponseMessage and
                // ApprovedReceipt keep their defaults.
                return new TransactionReceiptResponse() { ErrorMessageDetails = errorMessage };
            }
        }

        private TransactionReceiptResponse BuildTransactionReceiptResponse(IMonerisGatewayReceipt receipt)
        {
            if(receipt == null)
                throw new MonerisGatewayException("An invalid response was received from the moneris gateway");

            // This check has to come before the combined test below. Otherwise a reference number
            // with no response code would reach the throw branch instead of the unknown-status
            // result. ReferenceNum "123" with ResponseCode "null" returns the Timeout response
            // here.
            if (ValidateReferenceNumber(receipt) && !ValidateResponseCode(receipt))
            {
                return ConvertUnknownMonerisResponse();
            }

            // Reached with a valid response code only when the reference number is missing:
            // ReferenceNum "" throws here regardless of the response code.
            return ValidateReferenceNumber(receipt) && ValidateResponseCode(receipt) ? 
                ConvertValidMonerisResponse(receipt) : throw new MonerisGatewayException("There was an error processing the transaction with the Moneris gateway.");
        }

        private static bool ValidateReferenceNumber(IMonerisGatewayReceipt receipt)
        {
            // The comparison with "null" is exact and case-sensitive, so "NULL" counts as a valid
            // reference number.
            return !string.IsNullOrEmpty(receipt.ReferenceNum) && receipt.ReferenceNum != "null";
        }

        private static bool ValidateResponseCode(IMonerisGatewayReceipt receipt)
        {
            return receipt.ResponseCode != "null" && !string.IsNullOrEmpty(receipt.ResponseCode);
        }

        /// <summary>
        /// Approval comes from the inherited IsApproved on the response code, and the message comes
        /// from the response and ISO codes.
        /// </summary>
        private TransactionReceiptResponse ConvertValidMonerisResponse(IMonerisGatewayReceipt receipt)
        {
            return new TransactionReceiptResponse
            {
                ResultType = ConvertReceiptResponse(receipt),
                ResponseMessage = GetResponseMessage(receipt.ResponseCode, receipt.Iso),
                ApprovedReceipt = ConvertCreditCardReceipt(receipt)
            };
        }

        private static TransactionReceiptResponse ConvertUnknownMonerisResponse()
        {
            // ResultType Timeout marks the unknown status; no ApprovedReceipt is attached.
            return new TransactionReceiptResponse
            {
                ErrorMessageDetails = new MessageDetails()
                {
                    Message =
                        "The transaction was sent to Moneris, but the approval status is unknown.\r\n\r\n" +
                        "Because of the unknown status, the transaction will not be posted to the Ledger.",
                    ActionStep = "Please check the approval status with Moneris and verify the status of the transaction through the Moneris Merchant Resource Center.",
                    Title = BrivinoProductFactory.ApplicationName
                },
                ResultType = TransactionResultType.Timeout
            };
        }

        /// <summary>
        /// Fields are parsed by inherited helpers. LastFour is not set here, which is why the
        /// refund and void services copy it onto the response afterwards.
        /// </summary>
        private CreditCardReceipt ConvertCreditCardReceipt(IMonerisGatewayReceipt receipt)
        {
            var result = new CreditCardReceipt()
            {
                TransactionDateTime = ParseDateTime(receipt.TransDate, receipt.TransTime),
                Amount = ParseAmount(receipt.TransAmount),
                TransactionType = ParseTransactionType(receipt.TransType),
                CardType = ConvertCardType(receipt.CardType),
                OrderId = ParseOrderId(receipt.ReceiptId),
                TransactionNumber = ParseTransactionNumber(receipt.TxnNumber)
            };

            // The reference number is stored as received, since it has already passed validation;
            // the auth code goes through ParseMonerisString, so a missing one is stored as an
            // empty string.
            result.AddValue(ReceiptTypes.TransactionId, receipt.ReferenceNum);
            result.AddValue(ReceiptTypes.Debit, GetResultMessage(receipt.CardType, receipt.ResponseCode, receipt.Iso));
            result.AddValue(ReceiptTypes.Off, ParseMonerisString(receipt.AuthCode));

            return result;
        }

        private TransactionResultType ConvertReceiptResponse(IMonerisGatewayReceipt receipt)
        {
            return IsApproved(receipt.ResponseCode) ? TransactionResultType.Approved : TransactionResultType.NotApproved;
        }

        private static string ParseMonerisString(string monerisString)
        {
            // Returns the input unchanged unless it is null, empty or "null", which all become an
            // empty string.
            return !string.IsNullOrEmpty(monerisString) && monerisString != "null" ? monerisString : string.Empty;
        }
    }
}
