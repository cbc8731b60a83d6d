namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Terminal Settings.
    /// </summary>
    public class TerminalSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TerminalSettings"/> class.
        /// </summary>
        public TerminalSettings()
        {
            // ReceiptPrinter starts as an empty string rather than null; SignTransaction defaults
            // to false.
            this.ReceiptPrinter = string.Empty;
        }



        /// <summary>
        /// Gets or sets the receipt printer Name.
        /// </summary>
        /// <value>The name of the Receipt Printer.</value>
        public string ReceiptPrinter
        {
            get; set;
        }



        /// <summary>
        /// Gets or sets whether to sign the transaction.
        /// </summary>
        /// <value>Value indicating whether or not to sign the transaction.</value>
        public bool SignTransaction
        {
            get; set;
        }
    }
}
