namespace Brivino.Pos.Entities
{
    #region namespace using statements



    using System.Xml.Serialization;



    #endregion namespace using statements



    /// <summary>
    /// Local Settings.
    /// </summary>
    [XmlRoot(ElementName = "TerminalSettings")]
    public class LocalSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalSettings"/> class.
        /// </summary>
        public LocalSettings()
        {
            // Serialised under the root element TerminalSettings, so renaming a property changes
            // the XML element it reads and writes.
            this.ComPort = string.Empty;
            // The timeouts and InitializeWaitTime default to 0 because no value is set for them
            // here.
            this.ReceiptPrinter = string.Empty;
        }



        /// <summary>
        /// Gets or sets the COM Port.
        /// </summary>
        /// <value>The name of the COM Port.</value>
        public string ComPort
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the command timeout in miliseconds.
        /// </summary>
        /// <value>Value indicating the command timeout in miliseconds.</value>
        public int CommandTimeout
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the connection timeout in miliseconds.
        /// </summary>
        /// <value>Value indicating the connection timeout in miliseconds.</value>
        public int ConnectionTimeout
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets the receipt printer Name.
        /// </summary>
        /// <value>The name of the Receipt Printer.</value>
        /// <remarks>If this value is not set then we default to the user's default printer.</remarks>
        public string ReceiptPrinter
        {
            get; set;
        }


        /// <summary>
        /// Gets or sets whether to sign the transaction.
        /// </summary>
        /// <value>Value indicating weather or not to sign the transaction.</value>
        public bool SignTransaction
        {
            get;set;
        }


        /// <summary>
        /// Gets or sets the time to wait for the device to be ready.
        /// </summary>
        public int InitializeWaitTime
        {
            get;set;
        }
    }
}
