/*
 * Prepares the reprint dialog. It builds a view model from the print model's replacement
 * dictionary and the print options, then renders the merchant and cardholder receipts to HTML. A
 * compatibility meta tag is injected into each receipt, and the two are joined into one preview
 * before the view is shown.
 */
using Brivino.Pos.Core.PrintReceipt;

namespace Brivino.Pos.Core.Reprint {
    public class ReprintReceiptPresenter : PrintReceiptBasePresenter, IReprintReceiptPresenter {
        private readonly IReprintReceiptView printReceiptView;
        /// <summary>
        /// The preview puts a horizontal rule between the merchant copy and the cardholder copy.
        /// </summary>
        private const string separator = "<p><hr><p>";

        public ReprintReceiptPresenter(IReprintReceiptView printReceiptView, IReceiptTemplateDao receiptTemplateDao)
            : base(receiptTemplateDao) {
            this.printReceiptView = printReceiptView;
        }

        public void DisplayReprintDialog(PrintCreditCardReceiptModel printCreditCardReceiptModel, System.Collections.Generic.List<Brivino.Pos.Core.Settings.PrintOptionsViewModel> printOptions, Brivino.Pos.Entities.PrintReceiptOption defaultPrintOption) {
            var replacementDictionary = PrintCreditCardReceiptModelHelper.GetReceiptEntityDictionaryFromModel(printCreditCardReceiptModel);
            var viewModel = new ReprintReceiptViewModel(printReceiptView, printCreditCardReceiptModel.Receipt, replacementDictionary, printOptions,defaultPrintOption);
            var merchantReceiptBodyHtml = InsertBrowserMeta(printCreditCardReceiptModel, ReceiptType.Merchant);
            var cardholderReceiptBodyHtml = InsertBrowserMeta(printCreditCardReceiptModel, ReceiptType.Cardholder);

            // The merchant copy always comes first and the cardholder copy second.
            viewModel.PrintPreviewHtml = merchantReceiptBodyHtml + separator + cardholderReceiptBodyHtml;
            printReceiptView.View(viewModel);
        }

        private string InsertBrowserMeta(PrintCreditCardReceiptModel printCreditCardReceiptModel, ReceiptType receiptType) {
            int insertIndex;
            const string metaTagsInsertionPoint = "<head>";
            var receiptHtml = BuildHtml(printCreditCardReceiptModel, receiptType);
            // Points just past the first "<head>". In "<html><head>" the tag starts at 6, so the
            // meta tag goes in at 12, as the first item inside head.
            insertIndex = (receiptHtml.IndexOf(metaTagsInsertionPoint, System.StringComparison.InvariantCulture)) + metaTagsInsertionPoint.Length;
            // X-UA-Compatible with IE=edge asks an Internet Explorer based renderer to use its
            // newest document mode for the preview.
            return receiptHtml.Insert(insertIndex, "    <meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\" />\r\n"); 
        }
    }
}
