namespace Brivino.Pos.Entities
{
    #region namespace using statements



    using System.Collections.Generic;



    using Brivino.Core.Entities;



    #endregion namespace using statements



    /// <summary>
    /// Credit card transaction types.
    /// </summary>
    public enum CreditCardTransactionType : short
    {
        /// <summary>
        /// Transaction type is unknown.
        /// </summary>
        Unknown = 0,



        /// <summary>
        /// Credit Card Purchase.
        /// </summary>
        Payment,

        /// <summary>
        /// Credit Card Refund.
        /// </summary>
        Refund,

        /// <summary>
        /// Credit card Void.
        /// </summary>
        Void,

        /// <summary>
        /// Credit card PreAuth.
        /// </summary>
        PreAuthorization,

        /// <summary>
        /// Credit card saved card payment.
        /// </summary>
        SavedCardPayment,

        // A pre-authorization's capture, and a refund not tied to an earlier purchase (voided through
        // the Moneris gateway): used by the POS core and the Moneris parts.
        PreAuthorizationCapture = 6,
        IndependentRefund = 7,
    }



    /// <summary>
    /// Credit card types.
    /// </summary>
    public enum CreditCardType : short
    {
        /// <summary>
        /// Credit card type is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// AmericanExpress.
        /// </summary>
        AmericanExpress,



        /// <summary>
        /// Diners.
        /// </summary>
        Diners,



        /// <summary>
        /// Discover.
        /// </summary>
        Discover,



        /// <summary>
        /// Jcb.
        /// </summary>
        Jcb,



        /// <summary>
        /// MasterCard.
        /// </summary>
        MasterCard,



        /// <summary>
        /// PINless Debit.
        /// </summary>
        PinDebit,



        /// <summary>
        /// Visa.
        /// </summary>
        Visa,

        /// <summary>
        /// Other.
        /// </summary>
        Other,

        /// <summary>
        /// CarteBlanche.
        /// </summary>
        CarteBlanche,

        /// <summary>
        /// UnionPay.
        /// </summary>
        UnionPay,

        /// <summary>
        /// Interac.
        /// </summary>
        Interac,

        // A card type that the Moneris parts name, and a referred (voice-authorised) EMV sale, which
        // the payment form (173) can refund but not void.
        Cirrus,
        ReferredOemv,
    }



    /// <summary>
    /// Utility methods for the <see cref="CreditCardType"/>.
    /// </summary>
    public static class CreditCardTypeUtility
    {
        /// <summary>
        /// Gets the credit card type abbreviation associated with the card type.
        /// </summary>
        /// <param name="cardType">Credit Card Type.</param>
        /// <returns>Abbreviation for the credit card type.</returns>
        public static string GetAbbreviation(this CreditCardType cardType)
        {
            // The abbreviation is not a stable code: several cases return full names with spaces
            // or mixed case, so callers must not parse it back with GetCardType.
            switch (cardType)
            {
                case CreditCardType.MasterCard:
                    return "MC";
                case CreditCardType.Visa:
                    return "VISA";
                case CreditCardType.AmericanExpress:
                    return "AMEX";
                case CreditCardType.Diners:
                    return "DIN";
                case CreditCardType.Discover:
                    return "DSC";
                case CreditCardType.Jcb:
                    return "JCB";
                case CreditCardType.PinDebit:
                    return "DBT";
                case CreditCardType.UnionPay:
                    return "UnionPay";
                case CreditCardType.Interac:
                    return "Interac";
                case CreditCardType.CarteBlanche:
                    return "Carte Blanche";
                case CreditCardType.Other:
                    return "OTHR";
                // Unknown and any value outside the declared members both fall through to
                // "UNKNOWN".
                default:
                    return "UNKNOWN";
            }
        }



        /// <summary>
        /// Gets the credit card type that corresponds with a card type name.
        /// </summary>
        /// <param name="cardName">Credit Card Name.</param>
        /// <returns>Credit Card Type.</returns>
        public static CreditCardType GetCardType(string cardName)
        {
            // A null name maps to Unknown, while any unrecognised non-null name maps to Other, so
            // the two results carry different meanings.
            if (cardName == null)
            {
                return CreditCardType.Unknown;
            }



            // The name is lower-cased with the invariant culture so the match does not change with
            // the machine's culture settings.
            switch (cardName.ToLower(System.Globalization.CultureInfo.InvariantCulture))
            {
                // Maestro names are reported as MasterCard, so a Maestro card reaches callers as
                // CreditCardType.MasterCard.
                case "maestro":
                case "mastercard":
                    return CreditCardType.MasterCard;



                case "visa":
                    return CreditCardType.Visa;



                case "amex":
                case "american express":
                case "americanexpress":
                    return CreditCardType.AmericanExpress;



                case "diners":
                    return CreditCardType.Diners;



                case "discover":
                    return CreditCardType.Discover;



                case "jcb":
                    return CreditCardType.Jcb;



                // Only the exact name "debit" maps to PinDebit; other debit wordings fall to
                // Other.
                case "debit":
                    return CreditCardType.PinDebit;

                case "unionpay":
                case "union pay":
                    return CreditCardType.UnionPay;

                case "interac":
                    return CreditCardType.Interac;

                case "carteblanche":
                case "carte blanche":
                    return CreditCardType.CarteBlanche;

                // The explicit "other" label and the default branch give the same result; an empty
                // string also lands here.
                case "other":
                default:
                    return CreditCardType.Other;
            }
        }
    }



    /// <summary>
    /// Details of a Credit card transaction receipt.
    /// </summary>
    public class CreditCardReceipt
    {
        /// <summary>
        /// Free-form tag pairs; keys are unique, so adding a tag twice throws from Dictionary.Add.
        /// </summary>
        private readonly Dictionary<string, string> receiptDataTags;
        /// <summary>
        /// Typed receipt values keyed by ReceiptTypes; each key may hold at most one value.
        /// </summary>
        private readonly Dictionary<ReceiptTypes, object> receiptData;



        /// <summary>
        /// Initializes a new instance of the <see cref="CreditCardReceipt"/> class.
        /// </summary>
        public CreditCardReceipt() : this(PosProvider.Unassigned)
        {
        }



        /// <summary>
        /// Initializes a new instance of the <see cref="CreditCardReceipt"/> class.
        /// </summary>
        public CreditCardReceipt(PosProvider posProvider)
        {
            // String fields start as empty rather than null so receipt formatting can read them
            // without null checks; ReferenceNumber, DataId and SignatureDataId are not set and
            // stay null.
            this.Amount = 0;
            this.TransactionType = CreditCardTransactionType.Unknown;
            this.CardType = CreditCardType.Unknown;
            this.TransactionStatus = CreditCardReceiptTransactionStatus.None;
            this.OrderId = string.Empty;
            this.TransactionNumber = string.Empty;
            this.LastFour = string.Empty;
            this.receiptDataTags = new Dictionary<string, string>();
            this.receiptData = new Dictionary<ReceiptTypes, object>();
            this.PosProvider = posProvider;
        }



        /// <summary>
        /// Gets or sets the date and time that the transaction occurred on.
        /// </summary>
        public System.DateTime TransactionDateTime
        {
            get;set;
        }



        /// <summary>
        /// Gets or sets the amount of the transaction.
        /// </summary>
        public decimal Amount
        {
            get;set;
        }



        /// <summary>
        /// Gets or sets the type of credit card transaction.
        /// </summary>
        public CreditCardTransactionType TransactionType
        {
            get;set;
        }



        /// <summary>
        /// Gets or sets the type of credit card type.
        /// </summary>
        public CreditCardType CardType
        {
            get;set;
        }



        /// <summary>
        /// Gets or sets the status of the transaction.
        /// </summary>
        public CreditCardReceiptTransactionStatus TransactionStatus
        {
            get;set;
        }



        /// <summary>
        /// Gets or sets the order id.
        /// </summary>
        public string OrderId
        {
            get;set;
        }



        /// <summary>
        /// Gets or sets the transaction number.
        /// </summary>
        public string TransactionNumber
        {
            get;set;
        }



        /// <summary>
        /// Gets or sets the data reference id.
        /// </summary>
        /// <value>The data reference id.</value>
        public IDataId DataId
        {
            get;set;
        }



        /// <summary>
        /// Gets or sets the reference number.
        /// </summary>
        /// <value>
        /// The reference number.
        /// </value>
        public string ReferenceNumber
        {
            get;set;
        }



        /// <summary>
        /// Gets or sets the last four digits of the credit card number.
        /// </summary>
        public string LastFour
        {
            get;set;
        }



        /// <summary>
        /// Gets or sets the data reference id for the customer signature data.
        /// </summary>
        /// <value>The data reference id for the signature data.</value>
        public IDataId SignatureDataId
        {
            get;set;
        }



        /// <summary>
        /// Gets or sets the pos provider.
        /// </summary>
        /// <value>Pos Provider.</value>
        public PosProvider PosProvider
        {
            get;set;
        }



        /// <summary>
        /// Gets or sets the source of the charge.
        /// </summary>
        public SourceFieldType Source
        {
            get; set;
        }



        /// <summary>
        /// Adds the tags data.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <param name="value">The value.</param>
        public void AddTagsData(string tag, string value)
        {
            // Throws ArgumentException if the tag already exists and ArgumentNullException if the
            // tag is null.
            this.receiptDataTags.Add(tag, value);
        }



        /// <summary>
        /// Gets the tags data.
        /// </summary>
        /// <value>The tags data.</value>
        public Dictionary<string, string> TagsData
        {
            get
            {
                return this.receiptDataTags;
            }
        }



        /// <summary>
        /// Gets the extra receipt data.
        /// </summary>
        /// <value>The receipt data.</value>
        public Dictionary<ReceiptTypes, object> ReceiptData
        {
            get
            {
                return this.receiptData;
            }
        }



        /// <summary>
        /// Adds the value.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <param name="value">The value.</param>
        public void AddValue(ReceiptTypes tag, string value)
        {
            // Null or empty strings are skipped, so a later GetValue for that tag returns null
            // instead of an empty entry.
            if (!string.IsNullOrEmpty(value))
            {
                // A second non-empty value for the same tag throws, because Add does not
                // overwrite.
                this.ReceiptData.Add(tag, value);
            }
        }



        /// <summary>
        /// Adds the value.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <param name="value">The value.</param>
        public void AddValue(ReceiptTypes tag, bool value)
        {
            // Only true is stored; false is never stored, so an absent key and false read the same
            // way, and ContainsValue then means "flag is set".
            if (value)
            {
                this.ReceiptData.Add(tag, value);
            }
        }



        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <returns>The value.</returns>
        public object GetValue(ReceiptTypes tag)
        {
            // A missing tag returns null rather than throwing, so callers must allow for null and
            // cast the object to string or bool themselves.
            if (!this.ReceiptData.ContainsKey(tag))
            {
                return null;
            }



            return this.ReceiptData[tag];
        }



        /// <summary>
        /// Whether or not the object contains a value for the specific tag.
        /// </summary>
        /// <param name="tag">Tag to check.</param>
        /// <returns>True if the value exists. Else, false.</returns>
        public bool ContainsValue(ReceiptTypes tag)
        {
            return this.ReceiptData.ContainsKey(tag);
        }
    }
}
