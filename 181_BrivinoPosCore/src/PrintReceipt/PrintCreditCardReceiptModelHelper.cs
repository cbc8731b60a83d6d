/*
 * Adds an extension method that copies a receipt model's entity name and identifier into a
 * dictionary keyed by fixed string constants.
 */
using System.Collections.Generic;

namespace Brivino.Pos.Core.PrintReceipt
{
    public static class PrintCreditCardReceiptModelHelper
    {
        private const string EntityNameIdentifier = "EntityNameIdentifier";
        private const string EntityName = "EntityName";
        /// <summary>
        /// Each key equals its constant's name. A null model throws when its properties are read,
        /// while null property values are stored as null.
        /// </summary>
        public static Dictionary<string, string> GetReceiptEntityDictionaryFromModel(this PrintCreditCardReceiptModel printCreditCardReceiptModel)
        {
            return new Dictionary<string, string>()
            {
                { PrintCreditCardReceiptModelHelper.EntityName, printCreditCardReceiptModel.EntityName },
                { PrintCreditCardReceiptModelHelper.EntityNameIdentifier, printCreditCardReceiptModel.EntityNameIdentifier }
            };
        }
    }
}
