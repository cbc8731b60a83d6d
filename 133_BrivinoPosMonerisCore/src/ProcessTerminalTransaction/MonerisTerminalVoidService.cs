/*
 * Void flavour of the MonerisTerminalService flow: it shows the void prompt for the original
 * receipt's amount, then asks the terminal to void it by amount, order id and transaction number.
 */
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.Terminal;
using Brivino.Pos.Moneris.Core.Void;

namespace Brivino.Pos.Moneris.Core.ProcessTerminalTransaction
{
    public class MonerisTerminalVoidService : MonerisTerminalService<VoidRequest>, ITerminalVoidService
    {
        readonly ITerminalActionService terminalService;
        readonly IDeviceStatusPresenter deviceStatusPresenter;

        public MonerisTerminalVoidService(ITerminalActionService terminalService, IDeviceStatusPresenter deviceStatusPresenter)
            : base(terminalService, deviceStatusPresenter)
        {
            this.terminalService = terminalService;
            this.deviceStatusPresenter = deviceStatusPresenter;
        }

        protected override void PresentDeviceStatusForTransaction(VoidRequest voidRequest)
        {
            // The flags are fixed: IsGuarantor is true, while manual entry, family account and
            // split are false. A null PatientData leaves both names null, where the purchase and
            // refund prompts use empty or GetName() text.
            deviceStatusPresenter.DeviceIsReadyForVoidTransaction(new DeviceReadyModel
            {
                Amount = voidRequest.Receipt.Amount,
                DoManualCardEntry = false,
                Guarantor = voidRequest.PatientData?.GuarantorName,
                Patient = voidRequest.PatientData?.PatientName,
                IsGuarantor = true,
                IsFamilyAccount = false,
                IsSplit = false,
            });
        }

        protected override TransactionReceiptResponse RunTransaction(VoidRequest voidRequest)
        {
            // All three values come from the stored receipt, so voidRequest.Receipt must be set.
            return terminalService.DoVoid(voidRequest.Receipt.Amount, voidRequest.Receipt.OrderId, voidRequest.Receipt.TransactionNumber);
        }
    }
}
