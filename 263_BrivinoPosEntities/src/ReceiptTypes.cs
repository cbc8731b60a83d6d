namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Receipt types.
    /// </summary>
    public enum ReceiptTypes : int
    {
        /// <summary>
        /// Result Message.
        /// </summary>
        ResultMessage = 0,

        /// <summary>
        /// AID.
        /// </summary>
        Aid = 1,

        /// <summary>
        /// TVR/ARQC.
        /// </summary>
        TvrArqc = 2,

        /// <summary>
        /// TSI.
        /// </summary>
        Tsi = 3,

        /// <summary>
        /// ARQC.
        /// </summary>
        Arqc = 4,

        /// <summary>
        /// TVR/TC/ACC.
        /// </summary>
        TvrTcAcc = 5,

        /// <summary>
        /// TC/ACC.
        /// </summary>
        TcAcc = 6,

        /// <summary>
        /// Auth Code.
        /// </summary>
        AuthCode = 7,

        /// <summary>
        /// Reference Number.
        /// </summary>
        ReferenceNumber = 8,

        /// <summary>
        /// SUPP Data - PE.
        /// </summary>
        SuppDataPe = 9,

        /// <summary>
        /// SUPP Data - CI.
        /// </summary>
        SuppDataCi = 10,

        /// <summary>
        /// SUPP Data - RC.
        /// </summary>
        SuppDataRc = 11,

        /// <summary>
        /// Customer Sig Required true or false.
        /// </summary>
        CustomerSignatureRequired = 12,

        /// <summary>
        /// Merchant Signature Required.
        /// </summary>
        MerchantSignatureRequired = 13,

        /// <summary>
        /// Cardholder Preferred Language.
        /// </summary>
        PreferredName = 14,

        /// <summary>
        /// Agreement - For manually entered charges.
        /// </summary>
        Agreement = 15,

        /// <summary>
        /// Is the Sale EMV.
        /// </summary>
        IsEmv = 16,

        /// <summary>
        /// Is the Sale Manual.
        /// </summary>
        IsManual = 17,

        /// <summary>
        /// Payment type (contact, contactless, swiped, token)
        /// </summary>
        PaymentType = 18,

        // Names that the POS core (Brivino.Pos.Core) uses
        SupplimentalDataFromPanEntry,
        Signature,
        SavedCard,
        ClientReceipt,
        NoSignatureRequired,

        // Names that the Worldpay core (Brivino.Pos.Worldpay.Core) uses
        SignatureLine = NoSignatureRequired + 1,

        // Names that the Moneris parts (Brivino.Pos.Moneris.*) use
        TransactionId = SignatureLine + 1,
        Debit,
        Off,

        // The receipt lines of a payment imported from an online statement (079)
        EntryMethod,
        CardHolderPresentCode,
    }
}
