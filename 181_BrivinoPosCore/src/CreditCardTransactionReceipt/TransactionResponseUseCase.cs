/*
 * Routes a finished card transaction response by its result type. For an approved response it may
 * first capture a signature from the device and store it, then posts the payment to the ledger and
 * shows the receipt. A not-approved response is shown as a receipt without posting, and an error
 * response only shows its error message. A failure while capturing or saving the signature is
 * logged and flagged on the response, and processing carries on.
 */
using System;
using Brivino.Core;
using Brivino.Logging;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Core.Ledger;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.ValidateEPad;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.CreditCardTransactionReceipt
{
    public class TransactionResponseUseCase
    {
        private readonly CreditCardTransactionReceiptUseCase creditCardTransactionReceiptUseCase;
        private readonly IPostCreditCardTransactionUseCase postTransactionUseCase;
        private readonly IMessagePresenter messagePresenter;
        private readonly ISignatureService signatureService;
        private readonly ILocalDorroRixSettingsService localDorroRixSettingsService;
        private readonly ISignatureDao signatureDao;
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(TransactionResponseUseCase));

        public TransactionResponseUseCase(CreditCardTransactionReceiptUseCase creditCardTransactionReceiptUseCase,
            IMessagePresenter messagePresenter,
            ISignatureService signatureService, ISignatureDao signatureDao,
            ILocalDorroRixSettingsService localDorroRixSettingsService,
            IPostCreditCardTransactionUseCase postTransactionUseCase)
        {
            this.creditCardTransactionReceiptUseCase = creditCardTransactionReceiptUseCase;
            this.messagePresenter = messagePresenter;
            this.signatureService = signatureService;
            this.signatureDao = signatureDao;
            this.localDorroRixSettingsService = localDorroRixSettingsService;
            this.postTransactionUseCase = postTransactionUseCase;
        }

        public void HandleTransactionResponse(TransactionReceiptResponse response, PatientData patient)
        {
            // Any result type other than these three falls through with no action.
            switch (response.ResultType)
            {
                case TransactionResultType.Approved:
                    HandleApprovedTransactionResponse(response, patient);
                    break;
                case TransactionResultType.Error:
                    HandleErrorResponse(response);
                    break;
                case TransactionResultType.NotApproved:
                    HandleNotApprovedTransactionResponse(response, patient);
                    break;
            }
        }

        private void HandleApprovedTransactionResponse(TransactionReceiptResponse response, PatientData patient)
        {
            // The signature is captured before the ledger post and the receipt, so both see any
            // data id the signature step writes back.
            if (GetElectronicSignature(response))
            {
                try
                {
                    var signature = signatureService.GetSignature();
                    // The signature is stamped with the local clock time, the guarantor's name and
                    // the receipt's data id before it is saved.
                    signature.SignedDate = DateTime.Now;
                    signature.SignerName = patient.GuarantorName;
                    signature.Id = response.ApprovedReceipt.DataId;
                    signatureDao.AddSignature(signature);
                    // Copies the signature id back onto the receipt, so if AddSignature assigns a
                    // new id, the ledger post and the receipt below use that value.
                    response.ApprovedReceipt.DataId = signature.Id;
                }
                catch (Exception exception)
                {
                    log.Error(string.Format("Unable to connect to signature device: {0}", exception));
                    // The failure does not stop the payment: posting and the receipt still run,
                    // and this flag becomes SignatureDeviceErrorVisible in the receipt view model.
                    response.GetSignatureFailed = true;
                }
            }

            // The post runs before the receipt display, so the receipt appears only after Execute
            // returns.
            PostPaymentToLedger(response, patient);
            HandleCompletedTransactionResponse(response, patient);
        }

        private bool GetElectronicSignature(TransactionReceiptResponse response)
        {
            // A signature is requested only when the local setting asks for signing, the receipt
            // includes the signature type, and it does not include the saved-card type.
            return (localDorroRixSettingsService.GetLocalDorroRixSettings().SignTransaction &&
                    response.ApprovedReceipt.ContainsValue(ReceiptTypes.Signature) &&
                    !response.ApprovedReceipt.ContainsValue(ReceiptTypes.SavedCard));
        }

        private void PostPaymentToLedger(TransactionReceiptResponse response, PatientData patient)
        {
            postTransactionUseCase.Execute(response.ApprovedReceipt, patient);
        }

        /// <summary>
        /// A not-approved response skips signature capture and ledger posting and goes straight to
        /// the receipt.
        /// </summary>
        private void HandleNotApprovedTransactionResponse(TransactionReceiptResponse response, PatientData patient)
        {
            HandleCompletedTransactionResponse(response, patient);
        }

        private void HandleCompletedTransactionResponse(TransactionReceiptResponse response, PatientData patient)
        {
            creditCardTransactionReceiptUseCase.DisplayTransactionResults(response, patient);
        }

        private void HandleErrorResponse(TransactionReceiptResponse response)
        {
            messagePresenter.DisplayErrorMessage(response.ErrorMessageDetails);
        }
    }
}
