namespace Brivino.Pos.Moneris.Terminals
{
    using System;
    using System.Linq;
    using Brivino.Pos.Moneris.Core.ResponseMessages;
    using Brivino.Pos.Entities;
    using Evtedor;
    using Brivino.Pos.Moneris.Core.Terminal;
    using Brivino.Core.Entities;

    /// <summary>
    /// Maps a PIN pad terminal receipt onto the point-of-sale receipt model, deciding the result,
    /// the printed EMV fields, supplementary messages and which signatures are required.
    /// </summary>
    public class EvtedorTerminalReceiptConverter : ReceiptConverter
    {
        /// <summary>
        /// Amount threshold used both for the printed "NO Signature Transaction" line and for the
        /// signature rule on pan entry "H"; the two checks sit on opposite sides of it, so an
        /// amount of exactly 100 prints the no-signature line and needs no signature.
        /// </summary>
        private const decimal DollarLimitWithoutSignature = 100m;

        public EvtedorTerminalReceiptConverter(ResponseMessagesService responseMessagesService) : base(responseMessagesService)
        {
        }

        /// <summary>
        /// Converts the given <see cref="Evtedor.TerminalReceipt"/> to the new receipt format
        /// </summary>
        /// <param name="receipt">Terminal receipt to convert</param>
        /// <returns>A new Transaction Receipt</returns>
        public TransactionReceiptResponse ConvertToTransactionReceiptResponse(TerminalReceipt receipt)
        {
            var transactionReceiptResponse = new TransactionReceiptResponse(PosProvider.Moneris)
            {
                ResultType = GetResultFromTerminalReceipt(receipt)
            };

            // An approved receipt is built for both Approved and Declined results, so a declined
            // payment still prints card and EMV details; only Error gets error details instead.
            if (transactionReceiptResponse.ResultType != TransactionResultType.Error)
            {
                transactionReceiptResponse.ApprovedReceipt = CreateCreditCardReceipt(transactionReceiptResponse.ResultType, receipt);
            }
            else
            {
                transactionReceiptResponse.ErrorMessageDetails = GetErrorDetailsFromTerminalReceipt(receipt);
            }

            // The response message is looked up for every result, including errors, using whatever
            // codes the terminal returned, which may be null.
            transactionReceiptResponse.ResponseMessage = GetResponseMessage(receipt.ResponseCode, receipt.IsoCode);

            return transactionReceiptResponse;
        }

        /// <summary>
        /// Processes the given <see cref="Evtedor.TerminalReceipt"/> and creates the needed properties for the new receipt
        /// </summary>
        /// <param name="resultType">Type of receipt to create</param>
        /// <param name="receipt">Current receipts properties</param>
        /// <returns>A new Credit Card Receipt</returns>
        private CreditCardReceipt CreateCreditCardReceipt(TransactionResultType resultType, TerminalReceipt receipt)
        {
            var creditCardReceipt = new CreditCardReceipt(PosProvider.Moneris)
            {
                OrderId = ParseOrderId(receipt.OrderId),
                Amount = ParseAmount(receipt.Amount),
                TransactionDateTime = ParseDateTime(receipt.TransDate, receipt.TransTime),
                CardType = TryToConvertCardType(receipt.CardType),
                LastFour = receipt.Pan,
                TransactionType = ParseTransactionType(receipt.TransType),
                TransactionNumber = ParseTransactionNumber(receipt.TransactionNo)
            };


            // These values are added in order; the cardholder agreement check reads
            // MerchantSignatureNeeded from the receipt being built, so it must stay after the
            // merchant signature entry.
            creditCardReceipt.AddValue(ReceiptTypes.IsEmv, IsEmvTransaction(receipt.PanEntry));
            creditCardReceipt.AddValue(ReceiptTypes.ResultMessage, GetResultMessage(receipt.CardType, receipt.ResponseCode, receipt.IsoCode));
            creditCardReceipt.AddValue(ReceiptTypes.Aid, receipt.Aid);
            creditCardReceipt.AddValue(ReceiptTypes.TvrArqc, ParseTvr(receipt.TvrARQC));
            creditCardReceipt.AddValue(ReceiptTypes.Tsi, receipt.TSI);
            creditCardReceipt.AddValue(ReceiptTypes.Arqc, receipt.ARQC);
            creditCardReceipt.AddValue(ReceiptTypes.TvrTcAcc, ParseTvr(receipt.TvrTCACC));
            creditCardReceipt.AddValue(ReceiptTypes.TcAcc, receipt.TCACC);
            creditCardReceipt.AddValue(ReceiptTypes.AuthCode, GetAuthCode(resultType, receipt.AuthCode));
            creditCardReceipt.AddValue(ReceiptTypes.ReferenceNumber, GetReferenceNumber(receipt.RefNum, receipt.PanEntry));
            // The amount is parsed again here rather than read from the receipt's Amount, so an
            // unparsable amount gives zero in both places and counts as under the signature limit.
            creditCardReceipt.AddValue(ReceiptTypes.SuppDataPe, GetSuppDataPe(receipt.PanEntry, ParseAmount(receipt.Amount)));
            creditCardReceipt.AddValue(ReceiptTypes.SuppDataCi, GetSuppDataCi(receipt.CvmIndicator));
            creditCardReceipt.AddValue(ReceiptTypes.SuppDataRc, GetSuppDataRc(receipt.ResponseCode));
            creditCardReceipt.AddValue(ReceiptTypes.CustomerSignatureRequired, IsCustomerSignatureRequired(receipt));
            creditCardReceipt.AddValue(ReceiptTypes.MerchantSignatureRequired, IsMerchantSignatureRequired(receipt));
            creditCardReceipt.AddValue(ReceiptTypes.PreferredName, GetPreferredName(receipt));
            // Reads the receipt being built, not the terminal receipt; moving this above the
            // MerchantSignatureNeeded entry would change its result.
            creditCardReceipt.AddValue(ReceiptTypes.Agreement, ShowMerchantCardholderAgreement(creditCardReceipt));
            creditCardReceipt.AddValue(ReceiptTypes.IsManual, IsManualTransaction(receipt.PanEntry));


            return creditCardReceipt;
        }


        /// <summary>
        /// Determines if it should print the type of terminal Manual
        /// </summary>
        /// <param name="receiptPanEntry">PanEntry attempt to determine if manual transaction occurred</param>
        /// <returns></returns>
        private bool IsManualTransaction(string receiptPanEntry)
        {
            // Only an exact, case-sensitive "M" counts as manual; null or padded values give
            // false.
            return "M".Equals(receiptPanEntry);
        }

        /// <summary>
        /// Returns the given auth code if the result type was a approved action otherwise returns an empty string
        /// </summary>
        /// <param name="resultType">Result of the transaction</param>
        /// <param name="authCode">Current authCode of the transaction</param>
        /// <returns>Current authCode or empty string if it is not valid</returns>
        private string GetAuthCode(TransactionResultType resultType, string authCode)
        {
            // Declined transactions never print an auth code, even when the terminal sends one.
            if (resultType == TransactionResultType.Approved && !string.IsNullOrEmpty(authCode))
            {
                return authCode;
            }

            return string.Empty;
        }

        /// <summary>
        /// Checks the transaction for purchase completion and if the merchant signature value is present
        /// </summary>
        /// <param name="receipt">Current receipts properties</param>
        /// <returns>True if needed</returns>
        private bool ShowMerchantCardholderAgreement(CreditCardReceipt receipt)
        {
            // ContainsValue is checked, not the stored flag itself, so this depends on how the
            // receipt treats a false value.
            if (receipt.TransactionType == CreditCardTransactionType.Payment && receipt.ContainsValue(ReceiptTypes.MerchantSignatureRequired))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines the result from the given receipt
        /// </summary>
        /// <param name="receipt">Terminal receipt to get result from</param>
        /// <returns>Result type</returns>
        private TransactionResultType GetResultFromTerminalReceipt(TerminalReceipt receipt)
        {
            // Any terminal error code wins over the response and ISO codes, even if they are
            // present.
            if (receipt.ErrorCode != TerminalException.ErrorCodes.Success)
            {
                return TransactionResultType.Error;
            }

            // Either code alone counts as a host answer; an ISO code with an empty response code
            // is marked Declined because IsApproved returns false for empty input.
            if (!string.IsNullOrEmpty(receipt.IsoCode) || !string.IsNullOrEmpty(receipt.ResponseCode))
            {
                if (!IsApproved(receipt.ResponseCode))
                {
                    return TransactionResultType.NotApproved;
                }

                return TransactionResultType.Approved;
            }

            // Success with neither code means the host reply is missing;
            // GetErrorDetailsFromTerminalReceipt reports this as an unknown approval status.
            return TransactionResultType.Error;
        }


        /// <summary>
        /// Converts the given terminal receipt to the new format
        /// </summary>
        /// <param name="receipt">Receipt to be converted</param>
        /// <returns>A new format of the Receipt</returns>
        public static KeyExchangeResponse ConvertToKeyExchangeResponse(TerminalReceipt receipt)
        {
            var response = new KeyExchangeResponse
            {
                Result = GetKeyExchangeResult(receipt.ErrorCode),
                Details = GetErrorDetailsFromTerminalReceipt(receipt)
            };

            return response;
        }


        /// <summary>
        /// Gets the result from the given terminal error code
        /// </summary>
        /// <param name="errorCode">Terminal error code to be converted</param>
        /// <returns>A new key exchange result</returns>
        private static KeyExchangeResponse.KeyExchangeResult GetKeyExchangeResult(TerminalException.ErrorCodes errorCode)
        {
            if (errorCode != TerminalException.ErrorCodes.Success)
            {
                return KeyExchangeResponse.KeyExchangeResult.Error;
            }

            return KeyExchangeResponse.KeyExchangeResult.Ok;
        }

        /// <summary>
        /// Determines the error message from the given receipt object
        /// </summary>
        /// <param name="receipt">Terminal receipt to get the error from</param>
        /// <returns>Error message and the details of said error message</returns>
        private static MessageDetails GetErrorDetailsFromTerminalReceipt(TerminalReceipt receipt)
        {
            // PosServerError carries a text message from the pad, which is matched as an exact
            // string by PospadErrorConverter.
            if (receipt.ErrorCode == TerminalException.ErrorCodes.PosServerError)
            {
                return PospadErrorConverter.DeterminePosPadError(receipt.ErrorMessage);
            }

            // Same condition that made GetResultFromTerminalReceipt return Error on a successful
            // terminal call; keep the two in step.
            if (receipt.ErrorCode == TerminalException.ErrorCodes.Success &&
                       string.IsNullOrEmpty(receipt.IsoCode) &&
                       string.IsNullOrEmpty(receipt.ResponseCode))
            {
                return CreateUnKnownResponseMessage();
            }

            return TerminalErrorReceiptConverter.DetermineErrorMessage(receipt.ErrorCode);
        }

        /// <summary>
        /// Creates a generic unknown response message
        /// </summary>
        /// <returns>Message details of an unknown response</returns>
        private static MessageDetails CreateUnKnownResponseMessage()
        {
            return new MessageDetails
            {
                Message = "The transaction was sent to Moneris, but the approval status is unknown." + 
                $"{Environment.NewLine}{Environment.NewLine}Because of the unknown status, the transaction will not be posted to the Ledger.",
                ActionStep = "Please check the approval status with Moneris and verify the status of the transaction through the Moneris Merchant Resource Center.",
                Title = BrivinoProductFactory.ApplicationName
            };
        }


        /// <summary>
        /// Determines if customer signature is required or not
        /// </summary>
        /// <param name="receipt">Receipt that contains the current values for determining whether to require customer signature</param>
        /// <returns>True if requirement is need, false otherwise</returns>
        private bool IsCustomerSignatureRequired(TerminalReceipt receipt)
        {
            // Only approved, non-debit receipts are considered; among those, a customer signature
            // is needed only for Discover on pre-auth completion or void sale.
            if (IsTransactionValidForSignature(receipt))
            {
                var creditCardTransactionType = ParseTransactionType(receipt.TransType);
                if (creditCardTransactionType == CreditCardTransactionType.PreAuthorizationCapture ||
                    creditCardTransactionType == CreditCardTransactionType.Void)
                {
                    return TryToConvertCardType(receipt.CardType) == CreditCardType.Discover;
                }
            }
            return false;
        }

        /// <summary>
        /// Determines if merchant signature is required or not
        /// </summary>
        /// <param name="receipt">Receipt that contains the current values for determining whether to require merchant signature</param>
        /// <returns>True if requirement is need, false otherwise</returns>
        private bool IsMerchantSignatureRequired(TerminalReceipt receipt)
        {
            // Purchase completions depend on the CVM indicator and pan entry; pre-auth completion
            // and void sale depend only on card type, and other types never need a signature.
            if (IsTransactionValidForSignature(receipt))
            {
                var creditCardTransactionType = ParseTransactionType(receipt.TransType);
                if (creditCardTransactionType == CreditCardTransactionType.Payment)
                {
                    return CheckCvmIndicatorForSignatureNeeded(receipt);
                }
                if (creditCardTransactionType == CreditCardTransactionType.PreAuthorizationCapture ||
                    creditCardTransactionType == CreditCardTransactionType.Void)
                {
                    // ConvertCardType throws on a null card type and catches it itself, returning
                    // Unknown, so a null card type gives false here.
                    var cardType = ConvertCardType(receipt.CardType);
                    return cardType == CreditCardType.Visa || cardType == CreditCardType.AmericanExpress || cardType == CreditCardType.Cirrus;
                }
            }
            return false;
        }

        /// <summary>
        /// Determines if the given transaction is valid for a signature
        /// </summary>
        /// <param name="receipt">Receipt to determine whether or not a transaction is valid for a signature</param>
        /// <returns>True if transaction is valid, false otherwise</returns>
        private bool IsTransactionValidForSignature(TerminalReceipt receipt)
        {
            if (IsApproved(receipt.ResponseCode) && !IsADebitCard(receipt.CardType))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks the CVM indicator flag for signature requirement
        /// </summary>
        /// <param name="receipt">Current receipts properties</param>
        /// <returns>True if the requirement is needed otherwise returns false</returns>
        private bool CheckCvmIndicatorForSignatureNeeded(TerminalReceipt receipt)
        {
            // A null indicator is treated as empty so it reaches the empty-string case below.
            var cvmIndicator = receipt.CvmIndicator ?? string.Empty;

            switch (cvmIndicator)
            {
                case "S":
                case "B":
                    return true;

                case "":
                    // With no CVM indicator, every pan entry except "T" and "H" needs a signature;
                    // "T" falls through to the pan entry check and gets false, "H" is judged by
                    // amount.
                    if (receipt.PanEntry != "T" && receipt.PanEntry != "H")
                    {
                        return true;
                    }
                    break;

                default:
                    return DoesPanEntryRequireSignature(receipt);
            }
            return DoesPanEntryRequireSignature(receipt);
        }

        /// <summary>
        /// Checks the given <paramref name="receipt"/> for the PAN Entry flag and Amount flag
        /// </summary>
        /// <param name="receipt">Current receipts properties</param>
        /// <returns>True if the requirement is needed otherwise returns false</returns>
        private bool DoesPanEntryRequireSignature(TerminalReceipt receipt)
        {
            // "F" and "G" always need a signature; "H" needs one only above the limit, for example
            // 100.01 yes and 100.00 no. Any other pan entry, including null, needs none.
            switch (receipt.PanEntry)
            {
                case "F":
                case "G":
                    return true;

                case "H":
                    if (ParseAmount(receipt.Amount) > DollarLimitWithoutSignature)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Checks the given TVR for only zero's
        /// </summary>
        /// <param name="tvr">Current TVR that needs to not be all zero's </param>
        /// <returns>The TVR that was passed in if needed otherwise returns an empty string</returns>
        private static string ParseTvr(string tvr)
        {
            // Returns the TVR only if it holds a character other than '0'; null, empty or all-zero
            // values print as empty.
            if(string.IsNullOrEmpty(tvr))
            {
                return string.Empty;
            }

            // The variable name is inverted: this pattern matches an all-zero string, and a match
            // means the value is dropped.
            var nonZero = new System.Text.RegularExpressions.Regex(@"^0*$");
            if (!nonZero.IsMatch(tvr))
            {
                return tvr;
            }
            return string.Empty;
        }

        /// <summary>
        /// Retrieves the correct response code message according to Moneris documentation
        /// </summary>
        /// <param name="responseCode">Response code to retrieve the message for</param>
        /// <returns>The correct response code message otherwise null</returns>
        private static string GetSuppDataRc(string responseCode)
        {
            if (!string.IsNullOrEmpty(responseCode))
            {
                // Only 990 and 991 get a supplementary line; a code with surrounding spaces still
                // matches after trimming.
                var trimmedResponseCode = responseCode.Trim();
                if (trimmedResponseCode == "990")
                {
                    return "DECLINED BY CARD - 990";
                }

                if (trimmedResponseCode == "991")
                {
                    return "CARD REMOVED - 991";
                }
            }

            return null;
        }


        /// <summary>
        /// Retrieves the correct CVM (Cardholder Verification Method) from Moneris documentation messaging
        /// </summary>
        /// <param name="cvmIndicator">Cvm (Cardholder Verification Method) to get a string for</param>
        /// <returns>Self explanatory messaging</returns>
        private static string GetSuppDataCi(string cvmIndicator)
        {
            if (!string.IsNullOrEmpty(cvmIndicator))
            {
                var trimmedCvmIndicator = cvmIndicator.Trim();

                // "B" also means a signature for the merchant rule, so a "B" receipt can print
                // "Verified by PIN" and still need a merchant signature.
                if (trimmedCvmIndicator == "P" || trimmedCvmIndicator == "B")
                {
                    return "Verified by PIN";
                }
            }
            return null;
        }


        /// <summary>
        /// Retrieves the correct spt data for the Pan Entry
        /// </summary>
        /// <param name="panEntry">Pan Entry to determine the messaging to return</param>
        /// <param name="amount">Amount used in part of the SuppDataPE calculation</param>
        /// <returns>Self explanatory message go</returns>
        private static string GetSuppDataPe(string panEntry, decimal amount)
        {
            // The match is exact and case-sensitive; "H" and "T" print a line only up to and
            // including the limit, and print nothing above it.
            switch (panEntry)
            {
                case "Q":
                    return "Chip card malfunction";

                case "F":
                    return "Chip card swiped";

                case "G":
                    return "Chip card keyed";

                case "H":
                case "T":
                    if (amount <= DollarLimitWithoutSignature)
                    {
                        return "NO Signature Transaction"; 
                    }
                    break;

                default:
                    return null;
            }
            return null;
        }

        /// <summary>
        /// Gets the reference number
        /// </summary>
        /// <param name="refNum">Ref Num from the terminal receipt</param>
        /// <param name="panEntry">Pan Entry from the terminal receipt</param>
        /// <returns>Formatted Reference Number</returns>
        private string GetReferenceNumber(string refNum, string panEntry)
        {
            // Both parts are required; if either is missing the receipt gets no reference number
            // and an error is logged.
            if (string.IsNullOrEmpty(refNum) || string.IsNullOrEmpty(panEntry))
            {
                Log.Error(
                    $"Unable to parse reference number from refNum [{refNum}] and [{panEntry}]");
                return null;
            }

            // "Q" is printed as "C" after the reference number; every other pan entry code is
            // appended as it is, for example "12345 S".
            var transactionMethodChar = "Q".Equals(panEntry) ? "C" : panEntry;

            return $"{refNum} {transactionMethodChar}";
        }

        /// <summary>
        /// Retrieves the card preferred name based off of the Pan Entry
        /// </summary>
        /// <param name="receipt">Current receipts properties</param>
        /// <returns>The preferred name</returns>
        private string GetPreferredName(TerminalReceipt receipt)
        {
            // Tries the preferred name, then the app label, then the card plan; a name with any
            // control character is skipped.
            if (IsEmvTransaction(receipt.PanEntry))
            {
                if(!string.IsNullOrEmpty(receipt.AppPreferredName) && IsPrintableString(receipt.AppPreferredName))
                {
                    return receipt.AppPreferredName;
                }
                if (!string.IsNullOrEmpty(receipt.AppLabel) && IsPrintableString(receipt.AppLabel))
                {
                    return receipt.AppLabel;
                }
                return receipt.CardPlan;
            }
            return null;
        }

        /// <summary>
        /// An empty string counts as printable; callers check for empty first.
        /// </summary>
        private static bool IsPrintableString(string appPreferredName)
        {
            foreach (var temporaryVar in appPreferredName)
            {
                if (Char.IsControl(temporaryVar))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Determines if it was an Emv transaction based off of the Pan Entry
        /// </summary>
        /// <param name="panEntry">Pan entry to find an emv transaction from</param>
        /// <returns>True if it was emv transaction, false if it was not a emv transaction</returns>
        private static bool IsEmvTransaction(string panEntry)
        {
            var nonEmvPanEntries = new[] {
                'S', // at POS by the magnetic card reader using the magnetic stripe data.	
                'M', // at POS by the magnetic card by manually keying in the account or token number.
                'F', // at POS by a chip card reader using chip data.
                'G', // at POS by a chip card by manually keying in the account number and expiry date.
                'T'  // at POS by a contactless chip card.
            };

            // IndexOfAny checks every character, so a value like "SX" that contains any of these
            // letters counts as non-EMV. Null or empty is never EMV.
            if (!string.IsNullOrEmpty(panEntry) && panEntry.IndexOfAny(nonEmvPanEntries) == -1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the ECRId from the given receiptRefNum if it exists otherwise returns an empty string
        /// </summary>
        /// <param name="receiptRefNum">Current refNum of the receipt</param>
        /// <returns>Empty string or the non zero value of the receiptRefNum</returns>
        private string GetEcrId(string receiptRefNum)
        {
            string ecrId = string.Empty;
            if (!string.IsNullOrEmpty(receiptRefNum))
            {
                // Substring throws on a reference number shorter than eight characters.
                ecrId = receiptRefNum.Substring(0, 8);
            }

            return ecrId;
        }
    }
}
