using System.Linq;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.ProcessTerminalTransaction;
using Brivino.Pos.Moneris.Core.Terminal;
using Brivino.Pos.Moneris.Core.Void;
using Brivino.Pos.Moneris.Terminals.MonerisGateway;
using Xunit;

namespace Brivino.Pos.Moneris.Terminals.Tests
{
    /// <summary>Jobs on the PIN pad: the pad stand-in on a pseudo-terminal, the gateway stand-in on loopback.</summary>
    public class PinPadTests
    {
        internal static TransactionReceiptResponse Purchase(MonerisRig rig, decimal amount) =>
            new MonerisTerminalPurchaseService(rig.Actions, rig).Execute(new TransactionRequest { Amount = amount, NamedReceiptEntityData = MonerisRig.Patient });

        [Fact]
        public void PurchaseOnThePinPadIsDeclinedUnlessTheGatewayApproves()
        {
            using (var rig = new MonerisRig())
            {
                var declined = Purchase(rig, 12.34m);
                Assert.Equal(TransactionResultType.NotApproved, declined.ResultType);

                rig.Gateway.Approve = true;
                var approved = Purchase(rig, 12.34m);
                Assert.Equal(TransactionResultType.Approved, approved.ResultType);
                Assert.Equal(12.34m, approved.ApprovedReceipt.Amount);
                Assert.Equal("4242", approved.ApprovedReceipt.LastFour);
                Assert.Equal(CreditCardType.Visa, approved.ApprovedReceipt.CardType);
                Assert.NotEqual("", approved.ApprovedReceipt.TransactionNumber);
                Assert.Contains("payment 12.34", rig.Status);
                // The receipt's reference number carries the ECR id the pad is keyed with, which
                // matches the configured one, so the pairing stays.
                Assert.Equal("66000001", rig.GlobalService.GetGlobalMonerisSettings().TerminalIds.GetEcrId("12345678"));
            }
        }

        [Fact]
        public void AChipPurchaseWaitsUntilTheCardIsRemoved()
        {
            using (var rig = new MonerisRig())
            {
                rig.Gateway.Approve = true;
                rig.Pad.CardHeldPolls = 2;
                Assert.Equal(TransactionResultType.Approved, Purchase(rig, 12.34m).ResultType);
                // The receipt comes first; the terminal then asks the pad until the card is out.
                Assert.True(System.Threading.SpinWait.SpinUntil(() => rig.Pad.CardHeldPolls == 0, 5000));
            }
        }

        [Fact]
        public void RefundOnThePinPadSendsARefundForTheAmount()
        {
            using (var rig = new MonerisRig())
            {
                rig.Gateway.Approve = true;
                var refund = new MonerisTerminalIndependentRefundService(rig.Actions, rig)
                    .Execute(new TransactionRequest { Amount = 5.00m, NamedReceiptEntityData = MonerisRig.Patient });
                Assert.Equal(TransactionResultType.Approved, refund.ResultType);
                Assert.Equal(5.00m, refund.ApprovedReceipt.Amount);
                Assert.Equal(CreditCardTransactionType.Refund, refund.ApprovedReceipt.TransactionType);
                Assert.Contains(rig.Pad.Requests, r => r.StartsWith("04\u001c500\u001c"));
            }
        }

        [Fact]
        public void VoidOnThePinPadCorrectsTheEarlierPurchase()
        {
            using (var rig = new MonerisRig())
            {
                rig.Gateway.Approve = true;
                var purchase = Purchase(rig, 20.00m).ApprovedReceipt;
                var voidService = new MonerisVoidService(null, new MonerisTerminalVoidService(rig.Actions, rig));
                var voided = voidService.Execute(new VoidRequest { Receipt = purchase, PatientData = MonerisRig.Patient });
                Assert.Equal(TransactionResultType.Approved, voided.ResultType);
                // A second void of the same purchase is refused by the gateway.
                Assert.Equal(TransactionResultType.NotApproved, voidService.Execute(new VoidRequest { Receipt = purchase, PatientData = MonerisRig.Patient }).ResultType);
            }
        }

        [Fact]
        public void KeyExchangeKeysThePadWithTheEcrIdAndNeedsTheStoreCredentials()
        {
            using (var rig = new MonerisRig())
            {
                var keyExchange = new KeyExchangeUseCase(rig.Actions, rig, rig.GlobalService);
                var done = keyExchange.Execute("66000002");
                Assert.Equal(Brivino.Pos.Moneris.Core.ConnectToTerminal.ConnectionResponse.ConnectionResult.Success, done.ConnectionResponse.Result);
                Assert.Equal(KeyExchangeResponse.KeyExchangeResult.Ok, done.KeyExchangeResponse.Result);
                Assert.Equal("66000002", rig.Pad.EcrId);

                // Harmless mistake: no API token saved; the gateway refuses the exchange.
                var settings = rig.GlobalService.GetGlobalMonerisSettings();
                settings.ApiToken = "";
                rig.GlobalService.SaveGlobalMonerisSettings(settings);
                Assert.Equal(KeyExchangeResponse.KeyExchangeResult.Error, keyExchange.Execute("66000002").KeyExchangeResponse.Result);
            }
        }

        [Fact]
        public void APurchaseWithNoPinPadOnThePortEndsInAnErrorReceipt()
        {
            using (var rig = new MonerisRig())
            {
                rig.Local.ComPort = "/dev/null-pinpad";
                var response = Purchase(rig, 1.00m);
                Assert.Equal(TransactionResultType.Error, response.ResultType);
                Assert.NotNull(response.ErrorMessageDetails.Message);
                Assert.Empty(rig.Pad.Requests);
            }
        }
    }
}
