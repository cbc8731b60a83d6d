using System;
using System.Threading;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.AddCreditCard;
using Brivino.Pos.Moneris.Core.ConnectToTerminal;
using Brivino.Pos.Moneris.Core.ProcessTerminalTransaction;
using Brivino.Pos.Moneris.Core.Terminal;
using Xunit;

namespace Brivino.Pos.Moneris.Core.Tests
{
    /// <summary>A terminal that connects and then fails; the status window waits, as the real one does, until it is closed.</summary>
    public class TerminalTests : ITerminalActionService, IDeviceStatusPresenter
    {
        private readonly ManualResetEventSlim statusClosed = new ManualResetEventSlim();
        private int closes;

        [Fact]
        public void ATerminalThatFailsEndsWithTheStatusAndTheConnectionClosed()
        {
            var purchase = new MonerisTerminalPurchaseService(this, this);
            var response = purchase.Execute(new TransactionRequest { Amount = 12.50m, NamedReceiptEntityData = new PatientData() });
            Assert.Equal(TransactionResultType.Error, response.ResultType);
            Assert.Equal(1, closes);

            statusClosed.Reset();
            closes = 0;
            var addCard = new MonerisAddCreditCardUseCase(this, null, this, null, null, null, null);
            Assert.Throws<AggregateException>(() => addCard.Execute(null, new PatientData()));
            Assert.Equal(1, closes);
        }

        public object TerminalSyncRoot { get; } = new object();
        public ConnectionResponse ConnectToTerminal() => new ConnectionResponse { Result = ConnectionResponse.ConnectionResult.Success };
        public void CloseConnectionToTerminal() => closes++;
        public TransactionReceiptResponse DoPurchase(decimal amount, NamedReceiptBase namedReceiptEntity) => throw new TimeoutException("no answer from the terminal");
        public TransactionReceiptResponse DoManualPurchase(decimal amount, NamedReceiptBase namedReceiptEntity) => throw new TimeoutException("no answer from the terminal");
        public TransactionReceiptResponse DoRefund(decimal amount, string patientName) => throw new TimeoutException("no answer from the terminal");
        public TransactionReceiptResponse DoManualRefund(decimal amount, string patientName) => throw new TimeoutException("no answer from the terminal");
        public TransactionReceiptResponse DoVoid(decimal amount, string orderId, string transactionNumber) => throw new TimeoutException("no answer from the terminal");
        public TransactionReceiptResponse DoPreAuthorization(PatientData patientData) => throw new TimeoutException("no answer from the terminal");

        public void PresentDeviceStatus() => Assert.True(statusClosed.Wait(10000), "the status window was never closed");
        public void CloseDeviceStatus() => statusClosed.Set();
        public void DeviceConnecting() { }
        public void DeviceIsSettingUp() { }
        public void DeviceIsReadyForPayment(DeviceReadyModel deviceReadyModel) { }
        public void DeviceIsReadyForRefund(DeviceReadyModel deviceReadyModel) { }
        public void DeviceIsReadyForVoidTransaction(DeviceReadyModel deviceReadyModel) { }
        public void DeviceIsReadyForPreAuthorization() { }
        public void DeviceIsUpdating() { }
        public void Processing() { }
        public void SetUserInputButtonCommand(Action action) { }
    }
}
