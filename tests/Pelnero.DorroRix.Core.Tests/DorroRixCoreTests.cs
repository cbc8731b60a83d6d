using System;
using System.Collections.Generic;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Pos.Core.Date;
using Brivino.Pos.Core.DeviceStatus;
using Brivino.Pos.Core.ProcessSavedCardPurchase;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Core.Terminal;
using Brivino.Pos.Core.TransactionDetails;
using Brivino.Pos.Entities;
using Brivino.Pos.Worldpay.Core.ConnectedDevices.CloudConnectedDevices;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.Pos.Worldpay.Core.Tests;
using Brivino.Pos.Worldpay.Core.Tokenize;
using Brivino.Pos.Worldpay.Core.TokenizeCreditCard;
using Brivino.Pos.Worldpay.Core.TransactionService;
using Brivino.TriPos.Api.Express;
using Pelnero.Common.Entities;
using Pelnero.Common.Services;
using Pelnero.DataAccess.Faircom;
using Pelnero.DataAccess.File;
using Pelnero.DorroRix.Core.DeletePayment;
using Pelnero.DorroRix.Core.EnableDorroRix;
using ProductRegistrationStandIn;
using Rallato.OptionProvider.Services;
using Pelnero.DorroRix.Core.PaymentAgreements;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Pelnero.Finance.Core;
using Rallato.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Finance;
using TriPosStandIn;
using Xunit;

namespace Pelnero.DorroRix.Core.Tests
{
    /// <summary>
    /// The DorroRix use cases, joined as the host (077) joins them: 147's Worldpay services against
    /// the loopback triPOS/Express stand-in (declining unless the test approves), 120's DAOs against
    /// the database stand-in. The ledger posting (144, not built) is the test's.
    /// </summary>
    public class DorroRixCoreTests : IDisposable, IPostPaymentAgreementTransactionUseCase, IUpdateStatus,
        IDeviceStatusPresenter, IDeletePaymentService, ITransactionPresenter, IMessagePresenter, ISettingsController,
        IFactory<ProcessListOfPaymentAgreementsController>
    {
        private readonly PaymentStandIn standIn = new PaymentStandIn(47816);
        private readonly Host host = new Host();
        private readonly LocalTriPos triPos;
        private readonly List<string> statuses = new List<string>();
        private readonly List<decimal> posted = new List<decimal>();
        private readonly List<string> questions = new List<string>();
        private BrivinoDialogResult answer = BrivinoDialogResult.No;
        private int deleted;

        public DorroRixCoreTests()
        {
            triPos = new LocalTriPos(host);
            ConvertMonerisToWorldpayTokenService.Factory = new TokenConverters(host);
            new CloudLaneUseCase(new GlobalWorldpaySettingsService(host, host), triPos, host, host, host, host).Create(host, "Front desk", "Welcome", "123456");
            standIn.PresentCard(1, "4111111111111111", 7, 29);
        }

        public void Dispose() => standIn.Dispose();

        static void Execute(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql);
        }

        private string SavedCardToken()
        {
            standIn.Approve = true;
            var sale = new SaleService(triPos, this, host, host, new OrderIdGeneratorBase(), host, host, host, new DateProviderService())
                .Execute(new TransactionRequest { Amount = 10m, DataId = host, NamedReceiptEntityData = new PatientData { PatientId = 5, PatientName = "Ann Lee" } });
            standIn.Approve = false;
            return new WorldpayTokenizeCreditCardUseCase(new ExpressService(), host, host, host, host, host)
                .TokenizeCard(host, new TokenizeTransactionRequest { TransactionId = sale.ApprovedReceipt.TransactionNumber, LastFour = "1111", OrderId = "P7", PatientData = new PatientData { PatientId = 5, PatientName = "Ann Lee", ZipCode = "30301" } }).Token;
        }

        [Fact]
        public void DueAgreementsAreChargedOnTheirSavedCardsAndReported()
        {
            var settings = new GlobalSettingsDao(new WorldpaySettingsLocator(), new OptionsRecordWrapper());
            try
            {
                settings.Save(new DorroRixDataId(false), new GlobalSettings { PaymentAgreementPaymentType = 4 });
                var useCase = new ProcessListOfPaymentAgreementsUseCase(new PostPaymentForPaymentAgreementUseCase(
                    new ProcessSavedCardPurchaseUseCase(new SavedCardPurchaseService(triPos, host, host, new OrderIdGeneratorBase(), host, host, host), new GlobalSettingsService(settings, new PowerPayLeSettingsDao(new WorldpaySettingsLocator()))),
                    this, host));
                var agreements = new List<PaymentAgreementToProcess>
                {
                    new PaymentAgreementToProcess { AgreementId = 1, Guarid = 5, Name_LFM = "Lee, Ann", AmountToCharge = 25m, LastFour = "1111", Token = SavedCardToken() },
                    // The card was removed from the account: declined without asking the processor.
                    new PaymentAgreementToProcess { AgreementId = 2, Guarid = 6, Name_LFM = "Roe, Bo", AmountToCharge = 30m, LastFour = "4444", Token = "" },
                };

                useCase.Execute(agreements, this);
                // 147 hands a processor decline on as an error result, with its host message.
                Assert.StartsWith("1 Error ", statuses[0]);
                Assert.Equal("2 Unsuccessful Declined. Credit card has been removed and is no longer saved for this account.", statuses[1]);
                Assert.Empty(posted);

                statuses.Clear();
                standIn.Approve = true;
                useCase.Execute(agreements[0], this);
                Assert.Single(statuses);
                Assert.StartsWith("1 Success ", statuses[0]);
                Assert.Equal(new[] { 25m }, posted);
            }
            finally
            {
                Execute("DELETE FROM admin.options WHERE optionsection = 'DorroRixGlobalSettings'");
            }
        }

        // The agreements dialog's controller, as 077 makes it.
        public ProcessListOfPaymentAgreementsController Make() =>
            new ProcessListOfPaymentAgreementsController(new ProcessListOfPaymentAgreementsUseCase(new PostPaymentForPaymentAgreementUseCase(
                new ProcessSavedCardPurchaseUseCase(new SavedCardPurchaseService(triPos, host, host, new OrderIdGeneratorBase(), host, host, host),
                    new GlobalSettingsService(new GlobalSettingsDao(new WorldpaySettingsLocator(), new OptionsRecordWrapper()), new PowerPayLeSettingsDao(new WorldpaySettingsLocator()))),
                this, host)), new UpdateStatusPresenter());

        // Process pressed again on the agreements dialog (while the run pumps messages, or after it)
        // charges no agreement a second time.
        [Fact]
        public void ProcessingTheAgreementsDialogTwiceChargesEachAgreementOnce()
        {
            try
            {
                new GlobalSettingsDao(new WorldpaySettingsLocator(), new OptionsRecordWrapper()).Save(new DorroRixDataId(false), new GlobalSettings { PaymentAgreementPaymentType = 4 });
                Brivino.Gui.Mvvm.BaseViewModel.CommandFactory = new Commands();
                ProcessListOfPaymentAgreementsController.Factory = this;
                var dialog = new ShowCreditCardPaymentsAgreementsToProcessViewModel(null)
                {
                    PaymentAgreementsEligibleForPayment = new List<PaymentAgreementToProcess>
                    {
                        new PaymentAgreementToProcess { AgreementId = 1, Guarid = 5, Name_LFM = "Lee, Ann", AmountToCharge = 25m, LastFour = "1111", Token = SavedCardToken() }
                    }
                };
                standIn.Approve = true;
                dialog.ProcessCommand.Execute(null);
                dialog.ProcessCommand.Execute(null);
                Assert.Equal(new[] { 25m }, posted);
                Assert.Equal(ProcessStatus.Success, Assert.Single(dialog.PaymentAgreementStatuses).Status);
            }
            finally
            {
                Execute("DELETE FROM admin.options WHERE optionsection = 'DorroRixGlobalSettings'");
            }
        }

        [Fact]
        public void DeletingACardPaymentWarnsByItsReceiptsAndNeedsAYes()
        {
            var payment = new DorroRixment { PaymentRecord = new PaymentRecord { PaymentId = 900001, IsDorroRix = true } };
            Execute("INSERT INTO admin.creditcardreceiptlink (procedurelinkid, receiptid) VALUES (900001, 900100), (900002, 900100)");
            try
            {
                var controller = new DeletePaymentController(new DeletePaymentUseCase(this, this, this, new CreditCardReceiptDao()), new Permissions(true));
                Assert.Equal(ProcessDeleteResult.Cancel, controller.Execute(payment));
                Assert.StartsWith("This DorroRix credit card payment is linked to other payments", questions[0]);
                Assert.Equal(0, deleted);

                answer = BrivinoDialogResult.Yes;
                Assert.Equal(ProcessDeleteResult.Success, controller.Execute(payment));
                Assert.Equal(1, deleted);

                // Without the right to delete payments nothing is asked or deleted.
                Assert.Equal(ProcessDeleteResult.Error, new DeletePaymentController(new DeletePaymentUseCase(this, this, this, new CreditCardReceiptDao()), new Permissions(false)).Execute(payment));
                Assert.Equal(2, questions.Count);
            }
            finally
            {
                Execute("DELETE FROM admin.creditcardreceiptlink WHERE receiptid = 900100");
            }
        }

        private class Locator : ISettingsLocator
        {
            public string File;
            public string GetGlobalSettingsLocation() => null;
            public string GetGlobalMerchantSettingsLocation() => null;
            public string GetTerminalSettingsLocation() => null;
            public string GetLocalMerchantSettingsLocation() => null;
            public string GetResponseMessagesLocation() => null;
            public string GetPmsSettingsLocation() => null;
            public string GetSettingsLocation() => null;
            public string GetWebEndPointSettingsLocation() => File;
        }

        [Fact]
        public void DorroRixIsEnabledOnlyForARegisteredPractice()
        {
            string file = System.IO.Path.GetTempFileName();
            Execute("DELETE FROM admin.options WHERE optionsection = 'DorroRix'");
            Execute("UPDATE admin.rsc SET title = 'Practice', id1 = 'SN-155-1' WHERE rscid = '-PR-'");
            var options = new OptionsDao(new DBOptionsProviderService());
            try
            {
                var endPoints = new WebEndPointSettingsDao(new Locator { File = file });
                endPoints.Save(new WebEndPointSettings { ProductRegistrationBaseUri = "http://127.0.0.1:47898/registration" });
                var enable = new EnableDorroRixController(new EnableDorroRixUseCase(this,
                    new ProductRegistrationService(new PracticeSettingsDao(), endPoints), this, options));
                using (var registration = new RegistrationStandIn(47898))
                {
                    enable.Execute();
                    Assert.StartsWith("You have not been registered for DorroRix.", questions[0]);
                    Assert.Empty(settingsOpened);
                    Assert.False(options.IsDorroRixActivated);

                    registration.Register("SN-155-1", "Worldpay - DorroRix");
                    enable.Execute();
                    Assert.Single(settingsOpened);
                    Assert.True(options.IsDorroRixActivated);
                }
            }
            finally
            {
                Execute("UPDATE admin.rsc SET title = NULL, practicename = '', street1 = '', street2 = '', city = '', state = '', zipcode = '', phone = '', id1 = '', statementinfo = 0 WHERE rscid = '-PR-'");
                Execute("DELETE FROM admin.options WHERE optionsection = 'DorroRix'");
                System.IO.File.Delete(file);
            }
        }

        // The settings window (181's SettingsController), saved as the user would.
        private readonly List<IDataId> settingsOpened = new List<IDataId>();
        public SaveSettingsResult Execute(IDataId dataId)
        {
            settingsOpened.Add(dataId);
            return SaveSettingsResult.Saved;
        }

        private class TokenConverters : IFactory<ConvertMonerisToWorldpayTokenService>
        {
            private readonly Host host;
            public TokenConverters(Host host) => this.host = host;
            public ConvertMonerisToWorldpayTokenService Make() => new ConvertMonerisToWorldpayTokenService(host, new ExpressService(), host, host);
        }

        private class Permissions : Brivino.Pos.Core.Security.IPermissionsService
        {
            private readonly bool granted;
            public Permissions(bool granted) => this.granted = granted;
            public bool CheckPermissions(EPermission permission) => granted && permission == EPermission.DeletePayment;
        }

        // The ledger (144's PostPaymentAgreementTransactionUseCase).
        public bool IsValidPaymentAmount(int patientId, decimal amount) => amount > 0;
        public bool Execute(CreditCardReceipt creditCardReceipt, PatientData patient)
        {
            posted.Add(creditCardReceipt.Amount);
            return true;
        }

        public void Update(int key, ProcessStatus processStatus, string message) => statuses.Add($"{key} {processStatus} {message}");

        public void DeletePayment(DorroRixment payment) => deleted++;
        public void Refresh() { }
        public void DisplayErrorMessage(MessageDetails errorDetails) => questions.Add(errorDetails.Message);
        public BrivinoDialogResult DisplayWarnMessage(MessageDetails messageDetails) => answer;
        public BrivinoDialogResult WarnUserWithQuestion(MessageDetails messageDetails)
        {
            questions.Add(messageDetails.Message);
            return answer;
        }
        public void DisplayInfoMessage(MessageDetails messageDetails) { }

        public void PresentDeviceStatus() { }
        public void CloseDeviceStatus() { }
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
