/*
 * Provides the shared flow for a card transaction: BaseExecute runs the subclass's
 * ExecuteTransaction, then branches on the result type. For an approved result on a PatientData
 * entity, it first captures an electronic signature when needed, then posts the transaction
 * through the subclass, and then displays the result. A not-approved result is displayed, and any
 * other result shows the response's error message. Subclasses supply the transaction, the posting,
 * the display and the message used when posting throws, while the base class decides when each is
 * called.
 */
using Brivino.Core.Entities;
using Brivino.Core;
using Brivino.Logging;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Core.ValidateEPad;
using Brivino.Pos.Entities;
using System;


namespace Brivino.Pos.Core.ProcessTransaction
{
    public abstract class ProcessTransactionUseCase<T>
    {
        private readonly ILocalDorroRixSettingsService localDorroRixSettingsService;
        private readonly ISignatureService signatureService;
        private readonly ISignatureDao signatureDao;
        protected readonly IMessagePresenter messagePresenter;
        /// <summary>
        /// These four abstract members are the subclass hooks. Only ExecuteTransaction runs for
        /// every request; whether the others run depends on the result and the entity type.
        /// </summary>
        protected abstract TransactionReceiptResponse ExecuteTransaction(T transactionRequest);
        protected abstract void PostDataToPelnero(T transactionRequest, TransactionReceiptResponse transactionReceiptResponse, PatientData patientData);
        protected abstract void DisplayTransactionResult(TransactionReceiptResponse response, NamedReceiptBase namedReceiptEntity);
        protected abstract MessageDetails GetExceptionMessage(Exception e);
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(ProcessTransactionUseCase<T>));

        protected ProcessTransactionUseCase(ILocalDorroRixSettingsService localDorroRixSettingsService, ISignatureService signatureService, ISignatureDao signatureDao, IMessagePresenter messagePresenter)
        {
            this.localDorroRixSettingsService = localDorroRixSettingsService;
            this.signatureService = signatureService;
            this.signatureDao = signatureDao;
            this.messagePresenter = messagePresenter;
        }

        protected TransactionResultType BaseExecute(T transactionRequest, NamedReceiptBase namedReceiptEntity)
        {
            var response = ExecuteTransaction(transactionRequest);

            return HandleTransactionResponse(transactionRequest, response, namedReceiptEntity);
        }

        private TransactionResultType HandleTransactionResponse(T transactionRequest, TransactionReceiptResponse response, NamedReceiptBase namedReceiptEntity)
        {
            TransactionResultType transactionResultType;
            // Any result type other than Approved or NotApproved, such as Error, is handled as an
            // error and shows ErrorMessageDetails.
            if (response.ResultType == TransactionResultType.Approved)
            {
                transactionResultType = HandleApprovedTransaction(transactionRequest, response, namedReceiptEntity);
            }
            else if (response.ResultType == TransactionResultType.NotApproved)
            {
                transactionResultType = HandleNotApprovedTransaction(response, namedReceiptEntity);
            }
            else
            {
                transactionResultType = HandleErrorTransaction(response);
            }
            return transactionResultType;
        }

        protected virtual TransactionResultType HandleApprovedTransaction(T transactionRequest, TransactionReceiptResponse response, NamedReceiptBase namedReceiptEntity)
        {
            var transactionResultType = TransactionResultType.Approved;

            // Signature capture and posting need a PatientData. Other receipt entities go straight
            // to display and keep the Approved result.
            if (namedReceiptEntity is PatientData patientData)
            {
                //Check if signature is needed.  If so we get it here and sign the receipt
                GetSignatureIfNeeded(response, patientData);
                // A posting failure turns the result into Error, but the receipt is still
                // displayed below, since the transaction itself was approved.
                transactionResultType = PostToPelnero(transactionRequest, response, patientData);
            }
            DisplayTransactionResult(response, namedReceiptEntity);
            return transactionResultType;
        }

        private void GetSignatureIfNeeded(TransactionReceiptResponse response, PatientData patientData)
        {
            if (ShouldGetElectronicSignatureIfNotProvidedByDevice(response))
            {
                try
                {
                    var signatureResult = signatureService.GetSignature();
                    signatureResult.SignedDate = DateTime.Now;
                    signatureResult.SignerName = patientData.GuarantorName;
                    // The signature reuses the receipt's DataId as its Id. Writing it back to
                    // SignatureDataId afterwards makes the null check in
                    // ShouldGetElectronicSignatureIfNotProvidedByDevice fail, so the same receipt
                    // is not asked to sign again.
                    signatureResult.Id = response.ApprovedReceipt.DataId;
                    signatureDao.AddSignature(signatureResult);
                    response.ApprovedReceipt.SignatureDataId = signatureResult.Id;
                }
                catch (System.Exception exception)
                {
                    log.Error(string.Format("Unable to connect to signature device: {0}", exception));
                    // A failed capture is only flagged on the response; posting and display still
                    // go ahead.
                    response.GetSignatureFailed = true;
                }
            }
        }

        protected TransactionResultType PostToPelnero(T transactionRequest, TransactionReceiptResponse response, PatientData patientData)
        {
            try
            {
                PostDataToPelnero(transactionRequest, response, patientData);
                return TransactionResultType.Approved;
            }
            catch (System.Exception exception)
            {
                HandleTransactionException(exception);
                return TransactionResultType.Error;
            }
        }

        protected bool ShouldGetElectronicSignatureIfNotProvidedByDevice(TransactionReceiptResponse response)
        {
            // ApprovedReceipt must be non-null here. A signature is requested only when local
            // settings ask for signing, the receipt has a client copy, nothing marks it as not
            // needing a signature, and no signature is attached yet (SignatureDataId is null).
            return localDorroRixSettingsService.GetLocalDorroRixSettings().SignTransaction 
                && response.ApprovedReceipt.ContainsValue(ReceiptTypes.ClientReceipt) 
                && !response.ApprovedReceipt.ContainsValue(ReceiptTypes.NoSignatureRequired) 
                && response.ApprovedReceipt.SignatureDataId == null;
        }

        private TransactionResultType HandleNotApprovedTransaction(TransactionReceiptResponse response, NamedReceiptBase namedReceiptEntity)
        {
            DisplayTransactionResult(response, namedReceiptEntity);
            return TransactionResultType.NotApproved;
        }

        protected TransactionResultType HandleErrorTransaction(TransactionReceiptResponse response)
        {
            messagePresenter.DisplayErrorMessage(response.ErrorMessageDetails);
            return TransactionResultType.Error;
        }

        private void HandleTransactionException(Exception exception)
        {
            // The message text comes from the subclass, so each transaction kind can explain what
            // the posting failure means for it.
            var messageDetails = GetExceptionMessage(exception);
            log.Error(string.Format("An exception was encountered executing refund receipt service: [{0}]", exception));
            messagePresenter.DisplayErrorMessage(messageDetails);
        }
    }
}
