/*
 * Turns one web payment row into a WebPaymentRecord. FillCheck, FillCredit, FillPaymentData and
 * FillMisc each read the same kind of DataRow into their own field. Save picks the check or credit
 * fields based on the payment type byte that FillMisc stored, and attaches paymentData as JSON.
 * The Get* helpers never throw: they swallow any failure and return a default, while the Fill
 * methods report failures through ErrorString and a false result.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Rallato.Persist;
using Brivino.Pos.Entities;


namespace Rallato.BridaTo.BraroTix.WebDataClasses
{
    public class ImportedPayment
    {
        #region Declarations

        public struct Check
        {
            public string AccountName;
            public string RoutingNumber;
            public string AccountNumber;
            public string CheckNumber;
        };

        public struct Credit
        {
            public string CardHolder;
            public string CardType;
            public string CardNumber;
            public string ExpireDate;
        };

        /// <summary>
        /// This is a class, not a struct, so it can be absent. Save serialises the whole object to
        /// JSON for record.PaymentData.
        /// </summary>
        public class PaymentData
        {
            public string OnlinePaymentId { get; set; }
            public string CcName { get; set; }
            public DateTime CreateDate { get; set; }
            public string FamilyId { get; set; }
            public string PatientName { get; set; }
            public string TransactionId { get; set; }
            public string ResponseType { get; set; }
            public string ResponseCode { get; set; }
            public string ResponseDescription { get; set; }
            public string TraceNumber { get; set; }
            public string AuthCode { get; set; }
            public DateTime CreditDate { get; set; }
            public DateTime VoidDate { get; set; }
            public string LastFour { get; set; }
            public string Entry { get; set; }
            public int QBSubmissionId { get; set; }
            public long QBReferenceId { get; set; }
            public string PaymentType { get; set; }
            public PosProvider PosProvider { get; set; }
        }

        public struct Misc
        {
            public int PatientId;
            public byte PaymentType;
            public byte Status;
            public string Username;
            public string Password;
            public DateTime Approved;
            public decimal Amount;
            public int IdentId;
        };

        private Check m_Check;
        private Credit m_Credit;
        private Misc m_Misc;

        private string m_ErrorString = string.Empty;
        /// <summary>
        /// Stays null until FillPaymentData sees a cc_name column. In that case SerializeObject
        /// returns null and PaymentData is saved as null.
        /// </summary>
        private PaymentData paymentData;

        #region Properties

        public string ErrorString
        {
            get { return m_ErrorString; }
        }

        /// <summary>
        /// Each property returns a copy of the struct.
        /// </summary>
        public Check ImportedPaymentCheck
        {
            get { return m_Check; }
        }

        public Credit ImportedPaymentCredit
        {
            get { return m_Credit; }
        }

        public Misc ImportedPaymentMisc
        {
            get { return m_Misc; }
        }

        #region Populate Data
        public bool FillCheck(DataRow a_CheckTable)
        {
            try
            {
                // A row without an eft_name column leaves m_Check unchanged, including any earlier
                // values, and still returns true.
                if (a_CheckTable.Table.Columns.Contains("eft_name"))
                {
                    m_Check = new Check();
                    m_Check.AccountName = (string)a_CheckTable["eft_name"];
                    m_Check.RoutingNumber = (string)a_CheckTable["eft_routing_number"];
                    string tempAcct = (string)a_CheckTable["eft_account_number"];
                    // Masks all but the last three characters. For example, "123456789" (length 9)
                    // becomes six X's plus "789", giving "XXXXXX789". A three-character number is
                    // kept whole. A shorter one gives a negative count, which throws and makes the
                    // method return false.
                    string enc = new string('X', tempAcct.Length - 3);
                    enc += tempAcct.Substring(tempAcct.Length - 3);
                    m_Check.AccountNumber = enc;
                    m_Check.CheckNumber = (string)a_CheckTable["eft_check_number"];
                }
            }
            catch (Exception ex)
            {
                m_ErrorString = ex.Message;
                return false;
            }
            return true;
        }

        public bool FillCredit(DataRow a_CreditTable)
        {
            try
            {
                // It is gated on cc_name, like FillPaymentData, so both methods fill together or
                // both skip.
                if (a_CreditTable.Table.Columns.Contains("cc_name"))
                {
                    m_Credit = new Credit();
                    // GetColumn turns a missing or DBNull patient_name into "Unknown" instead of
                    // failing.
                    m_Credit.CardHolder = GetColumn(a_CreditTable, "patient_name", "Unknown");
                    m_Credit.CardType = GetColumn(a_CreditTable, "payment_type");
                }
            }
            catch (Exception ex)
            {
                m_ErrorString = ex.Message;
                return false;
            }
            return true;
        }

        public bool FillPaymentData(DataRow a_CreditTable)
        {
            try
            {
                if (a_CreditTable.Table.Columns.Contains("cc_name"))
                {
                    paymentData = new PaymentData();
                    paymentData.AuthCode = GetColumn(a_CreditTable, "auth_code");
                    paymentData.Entry = GetColumn(a_CreditTable, "entry", "Manual");
                    paymentData.LastFour = GetColumn(a_CreditTable, "lastfour");
                    paymentData.TraceNumber = GetColumn(a_CreditTable, "trace_number");
                    paymentData.ResponseCode = GetColumn(a_CreditTable, "response_code");
                    paymentData.ResponseDescription = GetColumn(a_CreditTable, "response_desc");
                    paymentData.TransactionId = GetColumn(a_CreditTable, "transactionid");
                    // Missing or unparseable numbers fall back to 0, and missing dates fall back
                    // to DateTime.MinValue. Because every value goes through a helper, this method
                    // only fails on something outside these calls.
                    paymentData.QBSubmissionId = GetInteger(a_CreditTable, "qbsubmissionid", 0);
                    paymentData.QBReferenceId = GetLong(a_CreditTable, "qbreferenceid", 0);
                    paymentData.PatientName = GetColumn(a_CreditTable, "patient_name");
                    paymentData.CcName = GetColumn(a_CreditTable, "cc_name");
                    paymentData.CreateDate = GetDate(a_CreditTable, "create_date");
                    paymentData.FamilyId = GetColumn(a_CreditTable, "family_id");
                    paymentData.CreditDate = GetDate(a_CreditTable, "credit_date");
                    paymentData.VoidDate = GetDate(a_CreditTable, "void_date");
                    paymentData.OnlinePaymentId = GetColumn(a_CreditTable, "online_payment_id");
                    paymentData.ResponseType = GetColumn(a_CreditTable, "response_type");
                    // The payment type comes from the transactiontype column. It is not the
                    // payment_type column that FillCredit and FillMisc read.
                    paymentData.PaymentType = GetColumn(a_CreditTable, "transactiontype", "None");
                    paymentData.PosProvider = GetPosProvider(a_CreditTable);
                }
            }
            catch (Exception ex)
            {
                m_ErrorString = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// It goes through GetColumn, so a missing column or DBNull yields null, and long.Parse
        /// then throws. That exception, and bad digits, end in defaultValue. For example, "12345"
        /// gives 12345 and "abc" gives 0.
        /// </summary>
        private long GetLong(DataRow aCreditTable, string columnName, long defaultValue)
        {
            try
            {
                return long.Parse(GetColumn(aCreditTable, columnName));
            }
            catch (Exception)
            {
            }
            return defaultValue;
        }

        /// <summary>
        /// Works the same as GetLong, but parses with int.Parse, so values beyond the int range
        /// also fall back to the default.
        /// </summary>
        private int GetInteger(DataRow aCreditTable, string columnName, int defaultValue)
        {
            try
            {
                return int.Parse(GetColumn(aCreditTable, columnName));
            }
            catch (Exception)
            {
            }
            return defaultValue;
        }

        /// <summary>
        /// The comparison ignores case, so "Moneris" or "MONERIS" gives Moneris. Any other value,
        /// or a missing column (which defaults to "worldpay"), gives Worldpay.
        /// </summary>
        private PosProvider GetPosProvider(DataRow aCreditTable)
        {
            try
            {
                return GetColumn(aCreditTable, "posprovider", "worldpay").ToLower() == "moneris"
                    ? PosProvider.Moneris : PosProvider.Worldpay;
            }
            catch (Exception )
            {
                return PosProvider.Worldpay;
            }
        }

        /// <summary>
        /// It casts the cell itself rather than using GetColumn. A missing column, DBNull or
        /// unparseable text all return defaultValue, or DateTime.MinValue when none is given.
        /// </summary>
        private DateTime GetDate(DataRow aCreditTable, string columnName, object defaultValue = null)
        {
            try
            {
                return DateTime.Parse((string)aCreditTable[columnName]);
            }
            catch (Exception)
            {
                return (DateTime)(defaultValue ?? DateTime.MinValue);
            }
        }

        /// <summary>
        /// Any failure of the lookup or cast returns defaultValue. That covers a missing column,
        /// DBNull or a non-string value, and gives null by default.
        /// </summary>
        private string GetColumn(DataRow aCreditTable, string columnName, string defaultValue=null)
        {
            try
            {
                return ((string)aCreditTable[columnName]);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public
        bool FillMisc(DataRow a_MiscTable)
        {
            try
            {
                m_Misc = new Misc();
                // As in the other Fill methods, ToString then Convert accepts numeric or text
                // columns. DBNull becomes an empty string and throws FormatException.
                m_Misc.PatientId = Convert.ToInt32(a_MiscTable["patient_id"].ToString());
                m_Misc.IdentId = Convert.ToInt32(a_MiscTable["family_id"].ToString());
                // This is an exact, case-sensitive match. Only "Electronic Check" maps to ACH, and
                // every other value, including other spellings, maps to CreditCard.
                m_Misc.PaymentType = ((string)a_MiscTable["payment_type"]) == "Electronic Check" ?
                    (byte)PaymentTypeConstants.ACH : (byte)PaymentTypeConstants.CreditCard;
                // Only a response_type of exactly "A" marks the payment Done. Anything else is
                // stored as Pending.
                m_Misc.Status = ((string)a_MiscTable["response_type"]) == "A" ?
                    (byte)PaymentStatusConstants.Done : (byte)PaymentStatusConstants.Pending;
                // The amount text is parsed with the current culture's number format.
                m_Misc.Amount = Convert.ToDecimal(a_MiscTable["payment_amount"].ToString());
                m_Misc.Approved = Convert.ToDateTime(a_MiscTable["create_date"].ToString());
            }
            catch (Exception ex)
            {
                m_ErrorString = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// It expects FillMisc to have run first, because m_Misc.PaymentType chooses which method's
        /// data is written.
        /// </summary>
        public bool Save()
        {
            try
            {
                WebPaymentRecord record = new WebPaymentRecord();
                record.PatientId = m_Misc.PatientId;
                record.ApprovedDate = m_Misc.Approved;
                record.PaymentType = m_Misc.PaymentType;

                // Which branch runs depends on the numeric value of the PaymentTypeConstants
                // member that FillMisc stored. The check branch writes no expiry date, and the
                // credit branch writes no check number.
                if (m_Misc.PaymentType == 0) // [0] = EFT [1] = Credit Card
                {
                    record.Name = m_Check.AccountName;
                    record.WebPayNumber = m_Check.RoutingNumber; // remember this field is expecting a string!
                    record.CheckNumber = m_Check.CheckNumber;
                    // The masked account number from FillCheck is stored in the card type field.
                    record.CCardType = m_Check.AccountNumber; // remember this field is expecting a string!
                }
                else
                {
                    record.Name = m_Credit.CardHolder;
                    record.WebPayNumber = m_Credit.CardNumber; // remember this field is expecting a string!
                    record.CCardType = m_Credit.CardType;
                    record.ExpiredDate = m_Credit.ExpireDate;
                }
                record.Status = m_Misc.Status; // [0] = Pending [1] = Done [2] = Failed
                record.Amount = m_Misc.Amount;
                record.IdentId = m_Misc.IdentId;
                // A null paymentData produces a null string here instead of an exception.
                record.PaymentData = SerializeData.SerializeObject(paymentData);

                // Logging follows Insert, so it only happens when the insert returns normally.
                record.Insert();
                WebSyncLogging.LogWebSync("Saving patient payment data", false);
            }
            catch (Exception ex)
            {
                m_ErrorString = ex.Message;
                return false;
            }

            return true;
        }

        #endregion	// Populate Data
        #endregion
        #endregion	// Declarations
    }	// end of class ImportedPayment
}
