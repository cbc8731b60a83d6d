/*
 * Builds a receipt view model from a card transaction response and hands it to the receipt view
 * for display. The two public entry points differ only in whether the view model is built for a
 * PatientData or for any NamedReceiptBase. Each formats the amount with a transaction-type suffix,
 * masks the card number behind the card abbreviation, decides whether the save-card button shows,
 * and copies the signature failure flag and data id. The view and feature flipper service given to
 * the constructor are passed into every view model it builds.
 */
using System;
using System.Collections.Generic;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.CreditCardTransactionReceipt
{
    public class CreditCardTransactionReceiptPresenter : ICreditCardTransactionReceiptPresenter
    {
        private readonly ICreditCardTransactionReceiptView creditCardReceiptView;
        private readonly IPosFeatureFlipperService featureFlipperService;

        public CreditCardTransactionReceiptPresenter(ICreditCardTransactionReceiptView creditCardReceiptView,
            IPosFeatureFlipperService featureFlipperService)
        {
            this.creditCardReceiptView = creditCardReceiptView;
            this.featureFlipperService = featureFlipperService;
        }

        /// <summary>
        /// Overload for a patient: the patient goes into the view model's constructor, and the
        /// finished view model is shown through the view.
        /// </summary>
        public void DisplayTransactionResults(TransactionReceiptResponse response,
            List<PrintOptionsViewModel> printOptions, PrintReceiptOption defaultPrintReceiptOption,
            PatientData patient)
        {
            var viewModel = CreateViewModel(response, printOptions, defaultPrintReceiptOption, patient);

            creditCardReceiptView.View(viewModel);
        }

        /// <summary>
        /// Overload for any NamedReceiptBase. C# picks between the two overloads by the argument's
        /// compile-time type, so a PatientData passed through a NamedReceiptBase-typed variable
        /// lands here.
        /// </summary>
        public void DisplayTransactionResults(TransactionReceiptResponse response,
            List<PrintOptionsViewModel> printOptions, PrintReceiptOption defaultPrintReceiptOption,
            NamedReceiptBase namedReceiptEntity)
        {
            var viewModel = CreateViewModel(response, printOptions, defaultPrintReceiptOption, namedReceiptEntity);

            creditCardReceiptView.View(viewModel);
        }

        /// <summary>
        /// Reads amount, type, last four and data id from ApprovedReceipt, so ApprovedReceipt has
        /// to be non-null whatever the result type of the response.
        /// </summary>
        private CreditCardTransactionReceiptViewModel CreateViewModel(TransactionReceiptResponse response,
            List<PrintOptionsViewModel> printOptions, PrintReceiptOption defaultPrintOption, PatientData patient)
        {
            return new CreditCardTransactionReceiptViewModel(creditCardReceiptView, featureFlipperService, patient)
            {
                ResponseMessage = response.ResponseMessage,
                Amount = FormatAmountForDisplay(response.ApprovedReceipt.Amount,
                    response.ApprovedReceipt.TransactionType),
                PrintOptions = printOptions,
                SelectedPrintOption = defaultPrintOption,
                CardInfo = FormatCardNameAndLastFour(response.ApprovedReceipt.LastFour,
                    response.ApprovedReceipt.CardType),
                Response = response,
                SaveCardButtonVisible = DisplaySavedCardButton(response),
                SignatureDeviceErrorVisible = response.GetSignatureFailed,
                DataId = response.ApprovedReceipt.DataId
            };
        }

        /// <summary>
        /// Maps the same fields as the patient version, and only the constructor argument differs,
        /// so a change to one mapping usually belongs in both.
        /// </summary>
        private CreditCardTransactionReceiptViewModel CreateViewModel(TransactionReceiptResponse response,
            List<PrintOptionsViewModel> printOptions, PrintReceiptOption defaultPrintOption,
            NamedReceiptBase namedReceiptEntity)
        {
            return new CreditCardTransactionReceiptViewModel(creditCardReceiptView, featureFlipperService,
                namedReceiptEntity)
            {
                ResponseMessage = response.ResponseMessage,
                Amount = FormatAmountForDisplay(response.ApprovedReceipt.Amount,
                    response.ApprovedReceipt.TransactionType),
                PrintOptions = printOptions,
                SelectedPrintOption = defaultPrintOption,
                CardInfo = FormatCardNameAndLastFour(response.ApprovedReceipt.LastFour,
                    response.ApprovedReceipt.CardType),
                Response = response,
                SaveCardButtonVisible = DisplaySavedCardButton(response),
                SignatureDeviceErrorVisible = response.GetSignatureFailed,
                DataId = response.ApprovedReceipt.DataId
            };
        }

        /// <summary>
        /// The button shows only for an approved payment that was not already paid with a token. An
        /// approved refund, or an approved payment with IsTokenPayment true, hides it.
        /// </summary>
        private static bool DisplaySavedCardButton(TransactionReceiptResponse response)
        {
            return response.ResultType == TransactionResultType.Approved &&
                   response.ApprovedReceipt.TransactionType == CreditCardTransactionType.Payment &&
                   response.IsTokenPayment == false;
        }

        /// <summary>
        /// {0:C} follows the current culture. Under a US culture, amount 25.5 with Refund gives
        /// "$25.50 (Refund)", and with Payment it gives just "$25.50".
        /// </summary>
        private string FormatAmountForDisplay(decimal amount, CreditCardTransactionType transType)
        {
            return string.Format("{0:C}{1}", amount, FormatTransType(transType));
        }

        private string FormatTransType(CreditCardTransactionType transType)
        {
            string transTypeStr = string.Empty;

            // Payment, and any other value with no case here, keeps the empty string, so only
            // Refund, Void and PreAuthorization add a suffix.
            switch (transType)
            {
                case CreditCardTransactionType.Refund:
                    transTypeStr = " (Refund)";
                    break;
                case CreditCardTransactionType.Void:
                    transTypeStr = " (Void)";
                    break;
                case CreditCardTransactionType.PreAuthorization:
                    transTypeStr = " (PreAuth)";
                    break;
            }

            return transTypeStr;
        }

        private string FormatCardNameAndLastFour(string lastFour, CreditCardType cardType)
        {
            // The abbreviation is followed by a space, twelve asterisks and the last four as
            // given. An abbreviation "XX" with last four "1234" gives "XX ************1234".
            return CreditCardTypeUtility.GetAbbreviation(cardType) + " ************" + lastFour;
        }
    }
}
