/*
 * Maps one parsed remittance (an IDataModel with payer and financial parts) onto an
 * EOBClaimBatchRecord, inserts it through the caller's connection and returns the record's EOBID.
 * The private helpers normalise the incoming text: strings are trimmed and cut to column widths,
 * yyyyMMdd dates are parsed with a fallback to the current time, and payment-method and handling
 * codes are mapped to enums with a default for unknown codes. Update_DCAttachmentId takes a batch
 * id, such as the one Save returns, and marks that record with a document attachment id.
 */
using System;
using System.Globalization;
using Rallato.Common.Claims;
using Rallato.PORep.EOB;
using Brivino.Logging;
using ERA.Interfaces;
using Rallato.Persist.Common;

namespace ERA.DAL
{
    internal class ClaimBatchDAL
    {
        private static readonly ILog log = Logging.MakeLogger<ClaimBatchDAL>();

        /// <summary>
        /// Throws ArgumentNullException only for null data; Payer and FinancialInfo are read
        /// without checks. An insert that returns false is logged but not thrown, so the caller
        /// still gets whatever EOBID the record holds.
        /// </summary>
        public static int Save(IConnection connection, IDataModel data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data", @"No data was provide in batch");
            }

            // Amount takes the split payment and FullAmount the whole payment, both converted from
            // double to decimal. Status starts as unprocessed and DCAttachID as 0, the value
            // Update_DCAttachmentId treats as no attachment. ReceiveDate is local time.
            var recordToSave = new EOBClaimBatchRecord
            {
                ReceiveDate = DateTime.Now,
                PayorName = GetX12String(data.Payer.PayerName, 35),
                PayorID = GetX12String(data.Payer.PayerNationalPlanId, 20),
                Amount = (decimal)data.FinancialInfo.SplitPaymentAmount,
                RefNumber = data.EobId.ToString(),
                Method = GetMethodFromString(data.FinancialInfo.PaymentMethodCode),
                Transcode = GetHandlingTypeFromString(data.FinancialInfo.TransactionHandleCode),
                BankNum = GetX12String(data.FinancialInfo.PayerBankRoutingNumber, 12),
                ProdDate = GetProductionDate(data.FinancialInfo.PaymentEffectiveDate, data.ProductionDate),
                Status = EEOBStatusType.EOBStatusUnprocessed,
                DCAttachID = 0,
                CheckNumber = GetX12String(data.FinancialInfo.TraceNumber, 20),
                FullAmount = (decimal)data.FinancialInfo.PaymentAmount
            };

            try
            {
                if (!recordToSave.Insert(connection))
                {
                    log?.Error($"Unable to Save claimBatch: {recordToSave.EOBID}");
                }
            }
            catch (Exception ex)
            {
                // The failure goes to the log and the console, then the bare throw rethrows the
                // original exception with its stack trace, so the caller sees the insert error
                // itself.
                log?.Error("Exception thrown while saving claimBatch: " + ex.Message);
                Console.WriteLine(@"Exception thrown: " + ex.Message);
                throw;
            }

            return recordToSave.EOBID;
        }

        /// <summary>
        /// The payment effective date wins whenever it is non-empty; the production date is used
        /// only when that is null or empty. A non-empty but malformed effective date does not fall
        /// back to the production date, because ParseDate turns it into the current time.
        /// </summary>
        private static DateTime GetProductionDate(string paymentEffectiveDate, string productionDate)
        {
            //Use either the production date, or the default to Today if nothing is provided
            return ParseDate(!string.IsNullOrEmpty(paymentEffectiveDate) ? paymentEffectiveDate : productionDate);
        }


        /// <summary>
        /// Parses the x12 formatted Date
        /// </summary>
        /// <param name="x12DateString"></param>
        /// <returns></returns>
        private static DateTime ParseDate(string x12DateString)
        {
            try
            {
                // Only an exact eight-digit yyyyMMdd value parses; any exception here, including
                // the one for a null string, is swallowed and the local current time is returned
                // instead.
                return DateTime.ParseExact(x12DateString, "yyyyMMdd", CultureInfo.InvariantCulture);
            }
            catch
            {
                //We need to parse this later, so if this doesn't work, handle it gracefully.
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Gets the x12 string, and Trims and strings passed, and will only return up to <paramref name="len"/> characters
        /// </summary>
        /// <param name="field">The field.</param>
        /// <param name="len">The length.</param>
        /// <returns></returns>
        private static string GetX12String(string field, int len)
        {
            // Null and empty input both yield an empty string, so the record fields set from this
            // are never null.
            if (string.IsNullOrEmpty(field))
            {
                return string.Empty;
            }

            var trimmedField = field.Trim();

            // Trimming happens before the length check, so padding does not count: "  ABCDE " with
            // len 3 becomes "ABCDE" and then "ABC".
            return trimmedField.Length > len ? trimmedField.Substring(0, len) : trimmedField;
        }

        /// <summary>
        /// Gets the payment method from string.
        /// </summary>
        /// <param name="paymentMethod">The payment method.</param>
        /// <returns></returns>
        private static EEOBPaymentMethodType GetMethodFromString(string paymentMethod)
        {
            // Comparison is case-insensitive, so "chk" maps to CHK; null, empty or unlisted codes
            // keep this NON default.
            var method = EEOBPaymentMethodType.EOBPaymentMethodTypeNON;

            if (string.Compare(paymentMethod, "ACH", true) == 0)
            {
                method = EEOBPaymentMethodType.EOBPaymentMethodTypeACH;
            }
            else if (string.Compare(paymentMethod, "BOP", true) == 0)
            {
                method = EEOBPaymentMethodType.EOBPaymentMethodTypeBOP;
            }
            else if (string.Compare(paymentMethod, "Chk", true) == 0)
            {
                method = EEOBPaymentMethodType.EOBPaymentMethodTypeCHK;
            }
            else if (string.Compare(paymentMethod, "Credit", true) == 0)
            {
                method = EEOBPaymentMethodType.EOBPaymentMethodTypeCREDIT;
            }
            else if (string.Compare(paymentMethod, "FWT", true) == 0)
            {
                method = EEOBPaymentMethodType.EOBPaymentMethodTypeFWT;
            }

            return method;
        }

        /// <summary>
        /// Gets the type of the handling.
        /// </summary>
        /// <param name="transactionHandleCode">The transaction handle code.</param>
        /// <returns></returns>
        private static EEOBTransactionHandlingType GetHandlingTypeFromString(string transactionHandleCode)
        {
            // Unknown, null or empty codes fall back to H, the same value the explicit H branch
            // assigns.
            var type = EEOBTransactionHandlingType.EOBTransactionHandlingTypeH;

            if (string.Compare(transactionHandleCode, "C", true) == 0)
            {
                type = EEOBTransactionHandlingType.EOBTransactionHandlingTypeC;
            }
            else if (string.Compare(transactionHandleCode, "D", true) == 0)
            {
                type = EEOBTransactionHandlingType.EOBTransactionHandlingTypeD;
            }
            else if (string.Compare(transactionHandleCode, "H", true) == 0)
            {
                type = EEOBTransactionHandlingType.EOBTransactionHandlingTypeH;
            }
            else if (string.Compare(transactionHandleCode, "I", true) == 0)
            {
                type = EEOBTransactionHandlingType.EOBTransactionHandlingTypeI;
            }
            else if (string.Compare(transactionHandleCode, "P", true) == 0)
            {
                type = EEOBTransactionHandlingType.EOBTransactionHandlingTypeP;
            }
            else if (string.Compare(transactionHandleCode, "U", true) == 0)
            {
                type = EEOBTransactionHandlingType.EOBTransactionHandlingTypeU;
            }
            else if (string.Compare(transactionHandleCode, "X", true) == 0)
            {
                type = EEOBTransactionHandlingType.EOBTransactionHandlingTypeX;
            }

            return type;
        }
        /// <summary>
        /// An attachment id of 0 does nothing, matching the 0 that Save writes. Otherwise a record
        /// for the given batch id is updated with DocCenter set and the new id; a false result from
        /// Update is only logged, so the caller gets no signal of failure.
        /// </summary>
        public static void Update_DCAttachmentId(int eobBatchId, int attachmentId, IConnection connection)
        {
            if (attachmentId == 0)
            {
                return;
            }

            var record = new EOBClaimBatchRecord(eobBatchId)
            {
                DocCenter = true,
                DCAttachID = attachmentId
            };

            if (!record.Update(connection))
            {
                //something went awry, next time probably.
                log?.Error(
                    $"Unable to assign the generated HTML Eob to the Eob batch record [{eobBatchId}]");
            }
        }
    }
}
