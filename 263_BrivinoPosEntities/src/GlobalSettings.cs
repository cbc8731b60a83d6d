namespace Brivino.Pos.Entities
{
    #region namespace using statements



    using System.Collections.Generic;



    #endregion namespace using statements



    /// <summary>
    /// Global Settings.
    /// </summary>
    public class GlobalSettings
    {
        /// <summary>
        /// Defaults mirror LegacyGlobalSettings so values carried over from the legacy format start
        /// from the same baseline.
        /// </summary>
        public GlobalSettings()
        {
            this.PrintCustomReceiptFooter = false;
            this.CustomReceiptFooter = string.Empty;
            this.PrintReceiptOption = PrintReceiptOption.MerchantAndCardholder;
            // Starts as an empty list so callers can add items without a null check.
            this.PaymentTypeIDs = new List<byte>();
        }


        /// <summary>
        /// Gets or sets the Custom Receipt Footer.
        /// </summary>
        /// <value>The Custom Receipt Footer.</value>
        public string CustomReceiptFooter
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets a value indicating whether to use the Custom Receipt Footer.
        /// </summary>
        /// <value>Value indicating whether to use the Custom Receipt Footer.</value>
        public bool PrintCustomReceiptFooter
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets a value indicating the print receipt setting.
        /// </summary>
        /// <value>Value indicating the print receipt setting.</value>
        public PrintReceiptOption PrintReceiptOption
        {
            get;
            set;
        }



        /// <summary>
        /// Gets or sets the PaymentTypeADAs for the POS terminal.
        /// </summary>
        /// <value>The PaymentTypeADAs.</value>
        public List<byte> PaymentTypeIDs
        {
            get; set;
        }

        /// <summary>
        /// -1 is the default when no payment type is chosen; a real payment type identifier is
        /// assumed to be non-negative.
        /// </summary>
        public short PaymentAgreementPaymentType { get; set; } = -1;

        /// <summary>
        /// Create a copy of a <see cref="GlobalSettings"/> object.
        /// </summary>
        /// <param name="original">Object to copy.</param>
        /// <returns>copy</returns>
        public static GlobalSettings Copy(GlobalSettings original)
        {
            // PaymentTypeIDs is copied into a new list so edits to the copy do not touch the
            // original; a null original throws NullReferenceException.
            return new GlobalSettings
            {
                PrintCustomReceiptFooter = original.PrintCustomReceiptFooter,
                CustomReceiptFooter = original.CustomReceiptFooter,
                PaymentTypeIDs = new List<byte>(original.PaymentTypeIDs),
                PrintReceiptOption = original.PrintReceiptOption,
                PaymentAgreementPaymentType = original.PaymentAgreementPaymentType
            };
        }
    }
}
