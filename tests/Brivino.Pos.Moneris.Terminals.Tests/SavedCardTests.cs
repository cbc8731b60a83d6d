using System;
using System.Collections.Generic;
using System.Linq;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Pos.Core.CreditCardTransactionReceipt;
using Brivino.Pos.Core.ReceiptDetail;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.TokenizeCreditCard;
using Brivino.Pos.Entities;
using Brivino.Pos.Moneris.Core.AddCreditCard;
using Brivino.Pos.Moneris.Core.DeleteSavedCard;
using Brivino.Pos.Moneris.Core.PreAuthCompletioin;
using Brivino.Pos.Moneris.Core.TokenizeCreditCard;
using Brivino.Pos.Moneris.Terminals.MonerisGateway;
using Brivino.Pos.Moneris.Terminals.Vault;
using Xunit;

namespace Brivino.Pos.Moneris.Terminals.Tests
{
    /// <summary>Adding a saved card (pre-authorize on the pad, tokenize, complete) and deleting it; the token table and consent forms (120) in memory.</summary>
    public class SavedCardTests : ICreditCardTokenDao, IConsentFormService, IMessagePresenter, ICreditCardTransactionReceiptPresenter, IPrintOptionsService
    {
        private readonly List<TokenizedCardResponse> saved = new List<TokenizedCardResponse>();
        private readonly List<string> messages = new List<string>();

        [Fact]
        public void ACardIsAddedFromAPreAuthorizationAndDeletedAgain()
        {
            using (var rig = new MonerisRig())
            {
                var completion = new PreAuthCompletionUseCase(rig, rig.GlobalService, rig, new MonerisGatewayPreAuthCompletionService(rig, rig.GlobalService, rig.Messages));
                var tokenize = new MonerisTokenizeCreditCardUseCase(new MonerisTokenizeTransactionService(), this, rig.GlobalService, rig, this, this);
                var addCard = new MonerisAddCreditCardUseCase(rig.Actions, this, rig, this, this, tokenize, completion);

                Assert.False(addCard.Execute(null, MonerisRig.Patient).IsSuccessful);
                Assert.Empty(saved);

                rig.Gateway.Approve = true;
                var added = addCard.Execute(null, MonerisRig.Patient);
                Assert.True(added.IsSuccessful);
                Assert.Equal("4242", added.LastFour);
                Assert.Equal(7, added.ConsentId);
                Assert.Same(added, saved.Single());
                Assert.Contains(rig.Pad.Requests, r => r.StartsWith("01\u001c200\u001c"));

                var delete = new DeleteMonerisSavedCardTokenUseCase(this, new MonerisTokenizeTransactionService(), rig.GlobalService, rig, this);
                delete.Execute(null, added.Token, 1);
                Assert.Empty(saved);
                Assert.False(new MonerisTokenizeTransactionService().DeleteToken(new DeleteTokenRequest
                {
                    Host = "esqa.moneris.com", StoreId = "monca00392", ApiToken = "qYdISUhHiOdfTr1CLNpN", Token = added.Token,
                }));
            }
        }

        TokenizedCardResponse ICreditCardTokenDao.Save(TokenizedCardResponse response) { saved.Add(response); return response; }
        List<CreditCardTokenData> ICreditCardTokenDao.LoadSavedCards(IDataId dataId) => new List<CreditCardTokenData>();
        bool ICreditCardTokenDao.DeleteToken(IDataId dataId, int token) { saved.Clear(); return true; }
        List<CreditCardTokenData> ICreditCardTokenDao.LoadActiveCards(IDataId dataId) => new List<CreditCardTokenData>();
        int IConsentFormService.NewConsentForm(string patientName, string creditCardLastFour) => 7;
        void IConsentFormService.ShowConsentForm(int signedConsentId) { }
        void IMessagePresenter.DisplayErrorMessage(MessageDetails errorDetails) => messages.Add(errorDetails?.Message);
        BrivinoDialogResult IMessagePresenter.DisplayWarnMessage(MessageDetails messageDetails) => BrivinoDialogResult.YES;
        BrivinoDialogResult IMessagePresenter.WarnUserWithQuestion(MessageDetails messageDetails) => BrivinoDialogResult.YES;
        void IMessagePresenter.DisplayInfoMessage(MessageDetails messageDetails) { }
        void ICreditCardTransactionReceiptPresenter.DisplayTransactionResults(TransactionReceiptResponse response, List<PrintOptionsViewModel> printOptions, PrintReceiptOption defaultPrintReceiptOption, PatientData patient) => messages.Add("receipt " + response.ResultType);
        void ICreditCardTransactionReceiptPresenter.DisplayTransactionResults(TransactionReceiptResponse response, List<PrintOptionsViewModel> list, PrintReceiptOption printReceiptOption, NamedReceiptBase namedReceiptEntity) => messages.Add("receipt " + response.ResultType);
        List<PrintOptionsViewModel> IPrintOptionsService.Load() => new List<PrintOptionsViewModel>();
        List<PrintOptionsViewModel> IPrintOptionsService.GetBatchInsuranceReceiptOptionOnly() => new List<PrintOptionsViewModel>();
        PrintReceiptOption IPrintOptionsService.GetDefaultOption(IDataId dataId) => default(PrintReceiptOption);
        PrintReceiptOption IPrintOptionsService.GetInsurancePaymentOption => default(PrintReceiptOption);
    }
}
