namespace Brivino.Pos.Moneris.Terminals
{
    using System;
    using System.Text.RegularExpressions;
    using Brivino.Logging;
    using Brivino.Pos.Entities;
    using Brivino.Pos.Moneris.Core.ResponseMessages;

    /// <summary>
    /// Shared parsing and message helpers for terminal receipts. Parse failures are logged and
    /// replaced with defaults instead of being thrown.
    /// </summary>
    public class ReceiptConverter
    {
        protected static readonly ILog Log = Logging.MakeLogger(typeof(ReceiptConverter));   

        private readonly ResponseMessagesService responseMessageService;

        protected ReceiptConverter(ResponseMessagesService responseMessageService)
        {
            this.responseMessageService = responseMessageService;
        }

        /// <summary>
        /// Returns the DateTime from the given strings
        /// </summary>
        /// <param name="date">Date to be parsed and converted</param>
        /// <param name="time">Time to be parsed and converted</param>
        /// <returns>A DateTime object, returns a default DateTime if the given values were not valid</returns>
        protected DateTime ParseDateTime(string date, string time)
        {
            try
            {
                // The literal text "null" is treated as missing, like null or empty.
                var usableTime = string.IsNullOrEmpty(time) || time == "null" ? string.Empty : time;
                var usableDate = string.IsNullOrEmpty(date) || date == "null" ? string.Empty : date;
                // Parsed with the current culture, so the accepted date format depends on the
                // machine's settings. If both parts are missing the input is a single space, which
                // fails and returns default(DateTime).
                return DateTime.Parse(usableDate + " " + usableTime);
            }
            catch (Exception e)
            {
                Log.Error($"Unable to parse date [{date}] and time [{time}], failed with exception: [{e}]");
            }
            return default(DateTime);
        }

        /// <summary>
        /// Returns the string amount as a decimal
        /// </summary>
        /// <param name="amount">Amount to be parsed and converted</param>
        /// <returns>Decimal amount, returns decimal.zero if the given amount was invalid</returns>
        protected decimal ParseAmount(string amount)
        {
            try
            {
                // Parsed with the current culture; a null or unparsable amount returns zero, which
                // then counts as under the signature limit.
                return decimal.Parse(amount);
            }
            catch (Exception e)
            {
                Log.Error($"Unable to parse amount [{amount}], failed with exception: [{e}]");
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Converts the given transaction type to the equal type if it is supported on our side
        /// </summary>
        /// <param name="transType">Transaction type to convert</param>
        /// <returns>The corresponding CreditCardTransactionType or Unknown if no match was found</returns>
        protected static CreditCardTransactionType ParseTransactionType(string transType)
        {
            // Only "00", "01", "04" and "11" are recognised; the match is exact, so padded or
            // single-digit codes give Unknown.
            if ("00".Equals(transType))
            {
                return CreditCardTransactionType.Payment;
            }

            if ("01".Equals(transType))
            {
                return CreditCardTransactionType.Refund;
            }

            if ("04".Equals(transType))
            {
                return CreditCardTransactionType.PreAuthorizationCapture;
            }

            if ("11".Equals(transType))
            {
                return CreditCardTransactionType.Void;
            }

            return CreditCardTransactionType.Unknown;
        }

        /// <summary>
        /// Converts the given card type to a <see cref="CreditCardType"/>
        /// </summary>
        /// <param name="cardType">Card type to convert to an enumerator</param>
        /// <returns>A <see cref="CreditCardType"/> if the card type was valid otherwise CreditCardType.Unknown</returns>
        protected static CreditCardType ConvertCardType(string cardType)
        {
            try
            {
                // Trim throws on null; the catch below turns that into Unknown.
                switch (cardType.Trim())
                {
                    case "M":
                        return CreditCardType.MasterCard;
                    case "V":
                        return CreditCardType.Visa;
                    case "AX":
                        return CreditCardType.AmericanExpress;
                    case "DC":
                        return CreditCardType.Diners;
                    case "DS":
                        return CreditCardType.Discover;
                    case "C":
                        return CreditCardType.Cirrus;
                    case "P":
                        // "P" is the same code IsADebitCard uses for debit.
                        return CreditCardType.PinDebit;
                    default:
                        return CreditCardType.Unknown;
                }
            }
            catch (Exception e)
            {
                Log.Error($"Unable to convert Card Type [{cardType}], failed with exception: [{e}]");
            }
            return CreditCardType.Unknown;
        }

        /// <summary>
        /// Checks the given orderId for the proper format
        /// </summary>
        /// <param name="orderId">OrderId to be checked</param>
        /// <returns>The given OrderId if it is the correct format otherwise it returns an empty string</returns>
        protected static string ParseOrderId(string orderId)
        {
            if (ValidateOrderId(orderId))
            {
                return orderId;
            }

            return string.Empty;
        }


        /// <summary>
        /// Validates whether the given order Id is in the proper format or not
        /// </summary>
        /// <param name="orderId">Order id from receipt to be validated</param>
        /// <returns>True if the orderId matches the regex pattern</returns>
        private static bool ValidateOrderId(string orderId)
        {
            if (string.IsNullOrEmpty(orderId))
            {
                return false;
            }

            // Expects digit groups of 5, 5 and 6, for example "12345-67890-123456"; anything else
            // becomes an empty order ID.
            var validOrderIdRegex = new Regex(@"^\d{5}-\d{5}-\d{6}$");
            return validOrderIdRegex.IsMatch(orderId);
        }

        /// <summary>
        /// Parses the transaction number, will return an empty string 
        /// if the given transaction number is null, empty or is the string value "null"
        /// </summary>
        /// <param name="transactionNumber">Transaction number to be checked and parsed</param>
        /// <returns>Transaction number if it is valid otherwise an empty string</returns>
        protected string ParseTransactionNumber(string transactionNumber)
        {
            if (string.IsNullOrEmpty(transactionNumber) || transactionNumber == "null")
            {
                return string.Empty;
            }
            return transactionNumber;
        }

        /// <summary>
        /// Determines if the response code is approved, checks to see if it is 
        /// between 0-49
        /// </summary>
        /// <param name="responseCode">Response code to check</param>
        /// <returns>True if the response code is valid, returns false otherwise</returns>
        protected bool IsApproved(string responseCode)
        {
            if (string.IsNullOrEmpty(responseCode))
            {
                return false;
            }

            try
            {
                // int.Parse accepts surrounding spaces and a sign, so " 027" is approved and "-1"
                // is not; a non-numeric code is logged and treated as not approved.
                var intResponse = int.Parse(responseCode);

                // Approved means 0 to 49 inclusive; 50 and above are declines or failures.
                return intResponse >= 0 && intResponse <= 49;
            }
            catch (Exception e)
            {
                Log.Error($"Unable to parse response code [{responseCode}], failed with exception: [{e}]");
            }
            return false;
        }

        /// <summary>
        /// Retrieves the correct response message to show based off of the given
        /// response or iso codes
        /// </summary>
        /// <param name="responseCode">Response code to search the response message for</param>
        /// <param name="isoCode">Iso code to search the response message for</param>
        /// <returns>Either the response message or the default no response message text</returns>
        protected string GetResponseMessage(string responseCode, string isoCode)
        {
            return responseMessageService.GetResponseMessages().GetMessage(responseCode, isoCode);
        }

        /// <summary>
        /// Determines what result message to show depending on the type of transaction
        /// </summary>
        /// <param name="cardType">Type of card used to determine a result</param>
        /// <param name="responseCode">Response code from receipt</param>
        /// <param name="isoCode">Iso code from receipt</param>
        /// <returns>Result message to print</returns>
        protected string GetResultMessage(string cardType, string responseCode, string isoCode)
        {
            if (!IsADebitCard(cardType))
            {
                return GetResultMessageForCredit(responseCode, isoCode);
            }
            return GetResultMessageForDebit(responseCode, isoCode);
        }

        /// <summary>
        /// Retrieves the correct result message for a credit card
        /// </summary>
        /// <param name="responseCode">Response code from receipt</param>
        /// <param name="isoCode">Iso code from receipt</param>
        /// <returns>Result message to print</returns>
        private string GetResultMessageForCredit(string responseCode, string isoCode)
        {
            if (IsApproved(responseCode))
            {
                return ApprovedMessage(responseCode, isoCode);
            }

            // Only an exact "990" counts as not completed for credit; every other non-approved
            // code prints as not approved.
            if (IsCreditNotCompleted(responseCode))
            {
                return NotCompletedMessage(responseCode, isoCode);
            }

            return NotApprovedMessage(responseCode, isoCode); // Last case or default
        }

        /// <summary>
        /// Retrieves the correct result message for a debit card
        /// </summary>
        /// <param name="responseCode">Response code from receipt</param>
        /// <param name="isoCode">Iso code from receipt</param>
        /// <returns>Result message to print</returns>
        private string GetResultMessageForDebit(string responseCode, string isoCode)
        {
            if (IsApproved(responseCode))
            {
                return ApprovedMessage(responseCode, isoCode);
            }

            // For debit the ISO code is checked before the response code, so a listed ISO code
            // prints "not approved" even if the response code is 50 to 999.
            if (IsDebitNotApproved(isoCode))
            {
                return NotApprovedMessage(responseCode, isoCode);
            }

            if (IsDebitNotCompleted(responseCode))
            {
                return NotCompletedMessage(responseCode, isoCode);
            }

            // Debit falls back to "not completed" with no codes attached, unlike the credit
            // fallback, which prints "not approved".
            return "TRANSACTION NOT COMPLETED"; // Default last case
        }

        /// <summary>
        /// Determines if the given response code is not completed for a credit card transaction
        /// </summary>
        /// <param name="responseCode">Current response code</param>
        /// <returns>True if the transaction was not completed, false otherwise</returns>
        private static bool IsCreditNotCompleted(string responseCode)
        {
            if (string.IsNullOrEmpty(responseCode))
            {
                return false;
            }

            return responseCode == "990";
        }

        /// <summary>
        /// Formats the given value with a space to the right
        /// </summary>
        private static string FormatLeft(string value)
        {
            // Skipping empty values avoids doubled spaces; for example iso "05" and response "051"
            // give "05 TRANSACTION NOT APPROVED 051".
            if (!string.IsNullOrEmpty(value))
            {
                return value + " ";
            }
            return "";
        }

        /// <summary>
        /// Formats the given value with a space to the left
        /// </summary>
        private static string FormatRight(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return " " + value;
            }
            return "";
        }


        /// <summary>
        /// Determines if the given response code is not completed for a debit card transaction
        /// </summary>
        /// <param name="responseCode">Current response code</param>
        /// <returns>True if the transaction was not completed, false otherwise</returns>
        private static bool IsDebitNotCompleted(string responseCode)
        {
            if (string.IsNullOrEmpty(responseCode))
            {
                return false;
            }

            try
            {
                var intResponse = int.Parse(responseCode);
                // Response codes 50 to 999 count as not completed for debit; a code of 1000 or
                // more gets the plain default text.
                if (intResponse >= 50 && intResponse <= 999)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                Log.Error($"Unable to parse response code [{responseCode}], failed with exception: [{e}]");
            }
            return false;
        }

        /// <summary>
        /// Creates the generic not completed message using the given responseCode and isoCode
        /// </summary>
        /// <param name="responseCode">Current response code</param>
        /// <param name="isoCode">Current iso code</param>
        /// <returns>Not completed message</returns>
        private static string NotCompletedMessage(string responseCode, string isoCode)
        {
            return FormatLeft(isoCode) + "TRANSACTION NOT COMPLETED" + FormatRight(responseCode);
        }


        /// <summary>
        /// Creates the generic not approved message using the given responseCode and isoCode
        /// </summary>
        /// <param name="responseCode">Current response code</param>
        /// <param name="isoCode">Current iso code</param>
        /// <returns>Not approved message</returns>
        private static string NotApprovedMessage(string responseCode, string isoCode)
        {
            return FormatLeft(isoCode) + "TRANSACTION NOT APPROVED" + FormatRight(responseCode);
        }


        /// <summary>
        /// Creates the generic approved message using the given responseCode and isoCode
        /// </summary>
        /// <param name="responseCode">Current response code</param>
        /// <param name="isoCode">Current iso code</param>
        /// <returns>Approved message</returns>
        private static string ApprovedMessage(string responseCode, string isoCode)
        {
            return FormatLeft(isoCode) + "APPROVED - THANK YOU" + FormatRight(responseCode);
        }

        /// <summary>
        /// Determines whether the given card type is a Debit card
        /// </summary>
        /// <param name="cardType">Card type to determine whether or not it is a debit card</param>
        /// <returns>True if the given card type is debit, false otherwise</returns>
        protected static bool IsADebitCard(string cardType)
        {
            // Null-safe and trims, unlike ConvertCardType, so null is simply not debit.
            return "P".Equals(cardType?.Trim());
        }


        /// <summary>
        /// Determines if the given iso code returns how a debit card was not approved
        /// </summary>
        /// <param name="isoCode">Current iso code</param>
        /// <returns>True if the iso code contains a not approved code, false if it does not contain it</returns>
        private static bool IsDebitNotApproved(string isoCode)
        {
            // Trimming makes " 05" match; both "5" and "05" are listed because the code may arrive
            // with or without its leading zero.
            isoCode = isoCode?.Trim() ?? string.Empty;

            switch (isoCode)
            {
                case "5":
                case "05":
                case "51":
                case "54":
                case "55":
                case "57":
                case "58":
                case "61":
                case "62":
                case "65":
                case "75":
                case "82":
                case "92":
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Attempts to call the convert card type, if any exception occurs 
        /// it will return the card type unknown enumerator
        /// </summary>
        /// <param name="cardType">Current card type to convert</param>
        /// <returns>The correct card type enumerator otherwise card type unknown</returns>
        public static CreditCardType TryToConvertCardType(string cardType)
        {
            // ConvertCardType already catches its own exceptions, so this outer catch covers only
            // anything it lets through.
            try
            {
                return ConvertCardType(cardType);
            }
            catch (Exception e)
            {
                Log.Error($"Unable to parse card type [{cardType}], failed with exception: [{e}]");
            }
            return CreditCardType.Unknown;
        }
    }
}
