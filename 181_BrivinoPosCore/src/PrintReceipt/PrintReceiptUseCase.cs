/*
 * Prints merchant and/or cardholder copies according to PrintReceiptOption. PrintReceipt reads the
 * local settings for the configured receipt printer, builds the model through the base class, lets
 * SelectPrinterService choose the printer name, prints, and shows one error message if a copy
 * fails. The merchant copy is printed first, and if it fails the cardholder copy is not attempted.
 */
using System.Collections.Generic;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Pos.Core.Printers;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.PrintReceipt
{
    public class PrintReceiptUseCase : PrintReceiptBaseUseCase
    {
        private readonly IPrintReceiptPresenter printReceiptPresenter;
        private readonly ILocalDorroRixSettingsService localDorroRixSettingsService;
        private readonly IMessagePresenter messagePresenter;
        private readonly Printers.SelectPrinterService selectPrinterService;

        public PrintReceiptUseCase(IPrintReceiptPresenter printReceiptPresenter, 
                                   IGlobalSettingsService globalSettingsService, 
                                   ILocalDorroRixSettingsService localDorroRixSettingsService, 
                                   IPracticeSettingsDao practiceSettingsDao,
                                   IMessagePresenter messagePresenter,
                                   SelectPrinterService selectPrinterService, 
                                   ISignatureDao signatureDao) : 
                                       base(globalSettingsService, practiceSettingsDao, signatureDao)
        {
            this.printReceiptPresenter = printReceiptPresenter;
            this.localDorroRixSettingsService = localDorroRixSettingsService;
            this.messagePresenter = messagePresenter;
            this.selectPrinterService = selectPrinterService;
        }

        /// <summary>
        /// Exceptions from loading settings, building the model or selecting the printer are not
        /// caught here and reach the caller. Only print failures become the on-screen message.
        /// </summary>
        public void PrintReceipt(CreditCardReceipt receipt, PrintReceiptOption printOption, Dictionary<string, string> receiptEntityDictionary)
        {
           
            var localDorroRixSettings = localDorroRixSettingsService.GetLocalDorroRixSettings();
            
            var printCreditCardReceipt = base.BuildPrintRequestModel(receipt, receiptEntityDictionary);

            var selectedPrinter = selectPrinterService.SelectPrinterToUse(localDorroRixSettings.ReceiptPrinter);

            var printResult = PrintReceipts(printCreditCardReceipt, selectedPrinter, printOption);

            if (printResult == PrintResult.Error)
            {
                DisplayPrintError();
            }
        }

        private PrintResult PrintReceipts(PrintCreditCardReceiptModel printCreditCardReceipt, string selectedPrinter, PrintReceiptOption printOption)
        {
            // The && short-circuit calls the presenter only when the option asks for this copy,
            // and an error returns before the cardholder copy is tried.
            if (ShouldPrintMerchantReceipt(printOption) 
                && printReceiptPresenter.PrintMerchantReceipt(printCreditCardReceipt, selectedPrinter) == PrintResult.Error)
                return PrintResult.Error;

            if (ShouldPrintCardholderReceipt(printOption) && printReceiptPresenter.PrintCustomerReceipt(printCreditCardReceipt, selectedPrinter) == PrintResult.Error)
                return PrintResult.Error;

            return PrintResult.Success;
        }

        private void DisplayPrintError()
        {
            var details = new MessageDetails
            {
                Message ="There was a problem printing the receipt. Check to see if there is a printer installed on the computer for future receipts.",
                ActionStep = "This receipt can be printed from the Merchant Resource Center.",
                Title = BrivinoProductFactory.ApplicationName
            };

            messagePresenter.DisplayErrorMessage(details);
        }

        /// <summary>
        /// MerchantAndCardholder satisfies both checks. CardholderOnly fails this one and passes
        /// the next, so only the cardholder copy prints. Any other option prints nothing and still
        /// returns Success.
        /// </summary>
        private static bool ShouldPrintMerchantReceipt(PrintReceiptOption printOption)
        {
            return printOption == PrintReceiptOption.MerchantAndCardholder || printOption == PrintReceiptOption.MerchantOnly;
        }

        private static bool ShouldPrintCardholderReceipt(PrintReceiptOption printOption)
        {
            return printOption == PrintReceiptOption.MerchantAndCardholder || printOption == PrintReceiptOption.CardholderOnly;
        }
    }
}
