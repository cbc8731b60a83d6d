/*
 * Carries everything needed to render one receipt: the card receipt, practice details, footer
 * settings, entity name fields and the optional signature. PrintReceiptBaseUseCase fills it and
 * the receipt presenter consumes it.
 */
using System;
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.PrintReceipt
{
    public class PrintCreditCardReceiptModel
    {
        public CreditCardReceipt Receipt { get; set; }

        /// <summary>
        /// The footer is inserted only on cardholder copies when this is true.
        /// </summary>
        public bool PrintCustomFooter { get; set; }
        public string CustomFooter { get; set; }
        
        public PracticeSettings PracticeInformation { get; set; }
        public String EntityName { get; set; }
        public String EntityNameIdentifier { get; set; }
        public SignatureData SignatureData { get; set; }
    }
}
