namespace Brivino.Pos.Entities
{
    #region namespace using statements



    using System.Collections.Generic;
    using System.Xml.Serialization;



    #endregion namespace using statements



    /// <summary>
    /// Global Settings.
    /// </summary>
    [XmlRoot(ElementName = "DorroRixGlobalSettings")]
    public class LegacyGlobalSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LegacyGlobalSettings"/> class.
        /// </summary>
        public LegacyGlobalSettings()
        {
            // Root element name DorroRixGlobalSettings is the persisted XML name; changing it
            // stops existing files from loading.
            this.StoreId = string.Empty;
            this.ApiToken = string.Empty;
            this.PrintCustomReceiptFooter = false;
            this.CustomReceiptFooter = string.Empty;
            this.PrintReceiptOption = PrintReceiptOption.MerchantAndCardholder;
            this.PaymentTypeIDs = new List<byte>();
            // TerminalIds starts as an empty map, which writes an empty element and reads back
            // through the empty-element path in ReadXml.
            this.TerminalIds = new TerminalIds();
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
        /// Gets or sets the store id.
        /// </summary>
        public string StoreId
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the life cycle token.
        /// </summary>
        public string ApiToken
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
        /// Gets or sets the terminal ids.
        /// </summary>
        /// <value>The terminal ids.</value>
        public TerminalIds TerminalIds
        {
            get;
            set;
        }

        /// <summary>
        /// -1 is the default when no payment type is chosen, the same as in GlobalSettings.
        /// </summary>
        public short PaymentAgreementPaymentType { get; set; } = -1;
    }
}
