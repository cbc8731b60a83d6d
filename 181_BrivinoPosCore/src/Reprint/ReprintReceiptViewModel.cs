/*
 * Backs the reprint dialog: it holds the receipt, its name substitutions, the print options and
 * the chosen option. Print sends the receipt with the chosen option to a fresh print controller
 * and closes the dialog; Cancel only closes it. Both commands are created on first access and
 * reused after that.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.PrintReceipt;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Reprint {
    public class ReprintReceiptViewModel : BaseViewModel {
        private readonly CreditCardReceipt creditCardReceipt;
        private readonly Dictionary<string, string> receiptEntityDictionary;
        private ICommand cancelCommand;
        private ICommand printCommand;

        public List<PrintOptionsViewModel> PrintOptions { get; private set; }
        /// <summary>
        /// Starts as the default option passed in; it is read only when Print runs, so a change
        /// made beforehand is the one used.
        /// </summary>
        public PrintReceiptOption SelectedPrintOption { get; set; }

        public ReprintReceiptViewModel(IInvoker view, 
                                    CreditCardReceipt creditCardReceipt, 
                                    Dictionary<string, string> receiptEntityDictionary,
                                    List<PrintOptionsViewModel> printOptions,
                                    PrintReceiptOption defaultPrintOption) : base(view) {
            this.creditCardReceipt = creditCardReceipt;
            this.receiptEntityDictionary = receiptEntityDictionary;
            PrintOptions = printOptions;
            SelectedPrintOption = defaultPrintOption;
        }

        /// <summary>
        /// Set by the presenter after construction with the combined merchant and cardholder HTML.
        /// </summary>
        public string PrintPreviewHtml { get; set; }

        #region Commands

        public ICommand CancelCommand {
            // Built once and cached, so bindings always get the same command instance.
            get { return cancelCommand ?? (cancelCommand = CommandFactory.Make<IClosable>(ExecuteCancelCommand)); }
        }

        private static void ExecuteCancelCommand(IClosable owner) {
            owner.CloseView();
        }

        public ICommand PrintCommand {
            get { return printCommand ?? (printCommand = CommandFactory.Make<IClosable>(ExecutePrintCommand)); }
        }

        private void ExecutePrintCommand(IClosable owner) {
            // A new controller is made from the static factory on every print, so the factory must
            // be set before Print is used.
            PrintReceiptController.Factory.Make().Execute(creditCardReceipt, SelectedPrintOption, receiptEntityDictionary);
            owner.CloseView();
        }

        #endregion
    }
}
