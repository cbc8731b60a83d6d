/*
 * Refund flavour of the MonerisTerminalService flow: the base class connects under the terminal
 * lock and calls these two overrides. PresentDeviceStatusForTransaction shows the refund prompt
 * with the amount and payer names. RunTransaction asks the terminal for a manual-entry or card
 * refund of the requested amount, passing the named entity's GetName() text.
 */
using Brivino.Logging;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Core.IndependentRefund;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.Terminal;

namespace Brivino.Pos.Moneris.Core.ProcessTerminalTransaction
{
    public class MonerisTerminalIndependentRefundService : MonerisTerminalService<TransactionRequest>, IIndependentRefundService
    {
        readonly IDeviceStatusPresenter deviceStatusPresenter;
        readonly ITerminalActionService terminalService;

        public MonerisTerminalIndependentRefundService(ITerminalActionService terminalService, IDeviceStatusPresenter deviceStatusPresenter) 
            : base(terminalService, deviceStatusPresenter)
        {
            // These fields hold the same objects the base class stores.
            this.deviceStatusPresenter = deviceStatusPresenter;
            this.terminalService = terminalService;
        }

        protected override void PresentDeviceStatusForTransaction(TransactionRequest transactionRequest)
        {
            // When the entity is PatientData, its guarantor and patient names are shown. For any
            // other entity the guarantor is empty and the patient slot holds GetName(), so
            // NamedReceiptEntityData must not be null.
            var transactionData = transactionRequest.NamedReceiptEntityData as PatientData;
            deviceStatusPresenter.DeviceIsReadyForRefund(new DeviceReadyModel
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
                ? terminalService.DoManualRefund(transactionRequest.Amount, transactionRequest.NamedReceiptEntityData.GetName())
                : terminalService.DoRefund(transactionRequest.Amount, transactionRequest.NamedReceiptEntityData.GetName());
        }
    }
}
