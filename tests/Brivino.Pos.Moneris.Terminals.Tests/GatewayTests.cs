using System;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.PreAuthCompletioin;
using Brivino.Pos.Moneris.Core.TokenizeCreditCard;
using Brivino.Pos.Moneris.Core.Void;
using Brivino.Pos.Moneris.Terminals.MonerisGateway;
using Brivino.Pos.Moneris.Terminals.Vault;
using Xunit;

namespace Brivino.Pos.Moneris.Terminals.Tests
{
    /// <summary>Jobs on the gateway alone (USMoneris requests), against purchases made on the PIN pad.</summary>
    public class GatewayTests
    {
        [Fact]
        public void RefundThroughTheGatewayIsDeclinedUnlessApprovedAndKeepsTheLastFour()
        {
            using (var rig = new MonerisRig())
            {
                rig.Gateway.Approve = true;
                var purchase = PinPadTests.Purchase(rig, 30.00m).ApprovedReceipt;
                var refunds = new MonerisGatewayRefundService(rig, rig.GlobalService, rig.Messages);

                rig.Gateway.Approve = false;
                Assert.Equal(TransactionResultType.NotApproved, refunds.Execute(new RefundRequest { CreditCardReceipt = purchase }).ResultType);

                rig.Gateway.Approve = true;
                var refund = refunds.Execute(new RefundRequest { CreditCardReceipt = purchase });
                Assert.Equal(TransactionResultType.Approved, refund.ResultType);
                Assert.Equal(CreditCardTransactionType.Refund, refund.ApprovedReceipt.TransactionType);
                Assert.Equal("4242", refund.ApprovedReceipt.LastFour);
                Assert.Equal(30.00m, refund.ApprovedReceipt.Amount);
            }
        }

        [Fact]
        public void IndependentRefundsAreVoidedThroughTheGateway()
        {
            using (var rig = new MonerisRig())
            {
                rig.Gateway.Approve = true;
                var refund = new Core.ProcessTerminalTransaction.MonerisTerminalIndependentRefundService(rig.Actions, rig)
                    .Execute(new TransactionRequest { Amount = 8.00m, NamedReceiptEntityData = MonerisRig.Patient }).ApprovedReceipt;
                refund.TransactionType = CreditCardTransactionType.IndependentRefund;
                var requestsBefore = rig.Pad.Requests.Count;

                var voided = new MonerisVoidService(new MonerisGatewayVoidService(rig, rig.GlobalService, rig.Messages), null)
                    .Execute(new VoidRequest { Receipt = refund });
                Assert.Equal(TransactionResultType.Approved, voided.ResultType);
                Assert.Equal(CreditCardTransactionType.Void, voided.ApprovedReceipt.TransactionType);
                Assert.Equal(requestsBefore, rig.Pad.Requests.Count);
            }
        }

        [Fact]
        public void PreAuthorizationOnThePadIsCompletedThroughTheGatewayOnce()
        {
            using (var rig = new MonerisRig())
            {
                rig.Gateway.Approve = true;
                rig.Actions.ConnectToTerminal();
                var preAuth = rig.Actions.DoPreAuthorization(MonerisRig.Patient).ApprovedReceipt;
                rig.Actions.CloseConnectionToTerminal();
                var completion = new MonerisGatewayPreAuthCompletionService(rig, rig.GlobalService, rig.Messages);
                var request = new PreAuthCompletionRequest { OrderId = preAuth.OrderId, TransactionNumber = preAuth.TransactionNumber };

                Assert.Equal(TransactionResultType.Approved, completion.Execute(request).ResultType);
                Assert.Equal(TransactionResultType.NotApproved, completion.Execute(request).ResultType);
            }
        }

        [Fact]
        public void ACardIsTokenizedChargedByTokenAndDeletedFromTheVault()
        {
            using (var rig = new MonerisRig())
            {
                rig.Gateway.Approve = true;
                var purchase = PinPadTests.Purchase(rig, 2.00m).ApprovedReceipt;
                var vault = new MonerisTokenizeTransactionService();
                var settings = rig.GlobalService.GetGlobalMonerisSettings();
                var token = vault.TokenizeCreditCard(new MonerisTokenizeTransactionRequest
                {
                    Host = "esqa.moneris.com", StoreId = settings.StoreId, ApiToken = settings.ApiToken,
                    TokenizeRequest = new TokenizeTransactionRequest { OrderId = purchase.OrderId, TransactionId = purchase.TransactionNumber, PatientData = MonerisRig.Patient, CardType = purchase.CardType },
                });
                Assert.True(token.IsSuccessful);
                Assert.Equal("4242", token.LastFour);
                Assert.Equal(new DateTime(2028, 12, 1), token.ExpirationDate);

                rig.Gateway.Approve = false;
                var charges = new MonerisGatewayPurchaseService(rig.GlobalService, rig, rig.Messages);
                var charge = new SavedCardPurchaseRequest { Token = token.Token, Amount = "45.00", PatientData = MonerisRig.Patient };
                Assert.Equal(TransactionResultType.NotApproved, charges.ExecutePurchaseOnToken(charge).ResultType);
                rig.Gateway.Approve = true;
                var approved = charges.ExecutePurchaseOnToken(charge);
                Assert.Equal(TransactionResultType.Approved, approved.ResultType);
                Assert.Equal(45.00m, approved.ApprovedReceipt.Amount);

                var delete = new DeleteTokenRequest { Host = "esqa.moneris.com", StoreId = settings.StoreId, ApiToken = settings.ApiToken, Token = token.Token };
                Assert.True(vault.DeleteToken(delete));
                Assert.False(vault.DeleteToken(delete));
            }
        }
    }
}
