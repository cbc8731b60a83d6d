using System;
using System.Collections.Generic;
using System.IO;
using Brivino.Core.Entities;
using Brivino.Pos.Worldpay.Core.Settings;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Generate;
using Pelnero.BillingStatements.Settings;
using Rallato.PORep.Ledger;
using Xunit;

namespace Pelnero.BillingStatements.Tests
{
    public class QuickBillTests : IQuickBillAccountSettingsDao, ISettingsStatus, IGlobalWorldpaySettingsService, IBillingStatementSubmissionView
    {
        /// <summary>The stored settings file; null stands for a file that cannot be read.</summary>
        private QuickBillSettings stored = new QuickBillSettings { QuickBillAccounts = new List<QuickBillAccount> { new QuickBillAccount { AccountId = "1001", Password = "pw", Name = "Main" } } };
        private QuickBillSettings saved;
        private SaveSettingsStatus status;
        private readonly List<string> focused = new List<string>();

        public QuickBillSettings Load() => stored ?? throw new IOException("The settings file is in use.");
        public void Save(QuickBillSettings quickBillSettings) { saved = quickBillSettings; }
        public void Remove(IDataId dataId) { }
        public void SetStatus(SaveSettingsStatus status) { this.status = status; }
        public GlobalWorldpaySettings GetGlobalWorldpaySettings(IDataId dataId) => new GlobalWorldpaySettings();
        public void SaveGlobalWorldpaySettings(IDataId dataId, GlobalWorldpaySettings globalWorldpaySettings) { }
        public void RemoveGlobalWorldpaySettings(IDataId dataId) { }
        public void View(GenerateBillingStatementViewModel vm) { }
        public void CloseView() { }
        public void FocusOnBatch() { focused.Add("Batch"); }
        public void FocusOnPrint() { focused.Add("Print"); }
        public void FocusOnElectronically() { focused.Add("Electronically"); }

        [Fact]
        public void AnAccountEditedWhileTheSettingsCannotBeReadIsNotSavedOverTheStoredAccounts()
        {
            stored = null;
            var useCase = new SaveQuickBillAccountSettingsUseCase(null, this, null);

            var response = useCase.Execute(new QuickBillAccount { AccountId = "1001", Password = "pw", Name = "Renamed" }, false, this);

            Assert.Equal(SaveQuickBillSettingsResult.WriteError, response.Result);
            Assert.Equal(SaveSettingsStatus.QbError, status);
            Assert.Null(saved);
        }

        [Fact]
        public void AnAccountIdNotAmongTheStoredAccountsHasNoQuickBillUser()
        {
            var useCase = new ValidateAccountCredentialsUseCase(this, this, null);

            Assert.Equal(AccountCredentialsState.NoQuickBillUsers, useCase.Execute("2002"));
        }

        [Fact]
        public void TheSendDialogFocusesOnlyTheConfiguredButton()
        {
            new GenerateBillingStatementViewModel(null, new GenerateBillingStatementsRequest(false, EDirectPrintOption.Print), this);

            Assert.Equal(new[] { "Print" }, focused);
        }
    }
}
