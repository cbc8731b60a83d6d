/*
 * Purchase flavour of the MonerisTerminalService flow: it shows the payment-ready prompt and then
 * runs a manual-entry or card purchase on the terminal. Unlike the refund service, RunTransaction
 * passes the whole named receipt entity to the terminal rather than only its name.
 */
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Core.Purchase;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.Terminal;

namespace Brivino.Pos.Moneris.Core.ProcessTerminalTransaction
{
    public class MonerisTerminalPurchaseService : MonerisTerminalService<TransactionRequest>, IPurchaseService
    {
        public MonerisTerminalPurchaseService(ITerminalActionService terminalService, IDeviceStatusPresenter deviceStatusPresenter)
            : base(terminalService, deviceStatusPresenter)
        {
            // Assigns the same service that the base constructor already stored in
            // TerminalService.
            TerminalService = terminalService;
        }

        protected override void PresentDeviceStatusForTransaction(TransactionRequest transactionRequest)
        {
            // A PatientData entity supplies the guarantor and patient names. For any other entity
            // the guarantor is empty and the patient slot uses GetName(), so it appears as the
            // patient with no guarantor.
            var transactionData = transactionRequest.NamedReceiptEntityData as PatientData;
            DeviceStatusPresenter.DeviceIsReadyForPayment(new DeviceReadyModel
            {
                Amount = transactionRequest.Amount,
                DoManualCardEntry = transactionRequest.DoManualCardEntry,
                Guarantor = transactionData != null ? transactionData.GuarantorName : string.Empty,
                Patient = transactionData != null ? transactionData.PatientName : transactionRequest.NamedReceiptEntityData.GetName(),
                IsGuarantor = transactionRequest.IsGuarantor,
                IsFamilyAccount = transactionRequest.IsFamilyAccount,
                IsSplit = transactionRequest.IsSplit
            });
        }

        protected override TransactionReceiptResponse RunTransaction(TransactionRequest transactionRequest)
        {
            return transactionRequest.DoManualCardEntry
                ? TerminalService.DoManualPurchase(transactionRequest.Amount, transactionRequest.NamedReceiptEntityData)
                : TerminalService.DoPurchase(transactionRequest.Amount, transactionRequest.NamedReceiptEntityData);
        }
    }
}
