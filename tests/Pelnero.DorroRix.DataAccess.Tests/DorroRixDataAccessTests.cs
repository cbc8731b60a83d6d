using System;
using System.Collections.Generic;
using Brivino.Pos.Entities;
using Pelnero.DorroRix.Core.Utility;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Rallato.Common;
using Rallato.OptionProvider.Services;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Finance;
using Xunit;

namespace Pelnero.DorroRix.DataAccess.Tests
{
    /// <summary>
    /// The DorroRix DAOs against the practice database stand-in (db/setup.sh) and Mono's registry.
    /// </summary>
    public class DorroRixDataAccessTests
    {
        static void Execute(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, Array.ConvertAll(values, v => new SPParamTuple("@p", v)));
        }

        [Fact]
        public void TheWebEndPointsBesideTheProgramsNameThisMachinesRegistrationService()
        {
            var endPoints = new Pelnero.DataAccess.File.WebEndPointSettingsDao(new WorldpaySettingsLocator()).Load();
            Assert.Equal("http://127.0.0.1:8797/registration", endPoints.ProductRegistrationBaseUri);
        }

        [Fact]
        public void GlobalSettingsAreKeptInOptionsAndPaymentTypesRemapped()
        {
            var dataId = new DorroRixDataId(false);
            var dao = new GlobalSettingsDao(new WorldpaySettingsLocator(), new OptionsRecordWrapper());
            var options = new OptionsDao(new DBOptionsProviderService());
            try
            {
                dao.Save(dataId, new GlobalSettings { PaymentTypeIDs = new List<byte> { 3, 5, 3 }, PaymentAgreementPaymentType = 3, CustomReceiptFooter = "Thank you" });
                // 155's payment type update, through this DAO as the host joins them.
                var update = new UpdateDorroRixPaymentTypes(dao);
                Assert.True(update.UpdateToNewPaymentType(dataId, 3, 5));
                var loaded = dao.Load(dataId);
                Assert.Equal(new List<byte> { 5 }, loaded.PaymentTypeIDs);
                Assert.Equal(5, loaded.PaymentAgreementPaymentType);
                Assert.Equal("Thank you", loaded.CustomReceiptFooter);

                options.IsDorroRixActivated = true;
                Assert.True(options.IsDorroRixActivated);
                options.IsDorroRixActivated = false;
                Assert.False(options.IsDorroRixActivated);
            }
            finally
            {
                Execute("DELETE FROM admin.options WHERE optionsection IN ('DorroRixGlobalSettings', 'DorroRix')");
            }
        }

        [Fact]
        public void SavedCardTokenIsReplacedOnlyForTheSameCard()
        {
            string token = "tok-" + Guid.NewGuid().ToString("N"), newToken = "new-" + Guid.NewGuid().ToString("N");
            var record = new CreditCardTokenRecord { Token = token, GuarId = 77, LastFour = "1111", ExpirationDate = new DateTime(2029, 7, 1), CreateDate = DateTime.Today };
            Assert.True(record.Insert());
            try
            {
                var dao = new TokenDao();
                // A different card (last four or expiry) leaves the saved token alone.
                Assert.False(dao.UpdateToken(token, newToken, "2222", new DateTime(2029, 7, 31)));
                Assert.False(dao.UpdateToken(token, newToken, "1111", new DateTime(2030, 7, 31)));
                Assert.True(dao.UpdateToken(token, newToken, "1111", new DateTime(2029, 7, 31)));
                Assert.Equal(77, CreditCardTokenRecord.Load(newToken).GuarId);
            }
            finally
            {
                Execute("DELETE FROM admin.creditcardtokens WHERE token IN (?, ?)", token, newToken);
            }
        }

        [Fact]
        public void AdjustmentReceiptIsStoredUnderTheGivenPatient()
        {
            // An online refund's receipt as 144's post of an imported payment hands it over: no data id yet.
            const int patient = 944301;
            var receipt = new CreditCardReceipt { Amount = -25m, TransactionDateTime = DateTime.Today, TransactionType = CreditCardTransactionType.Payment, TransactionNumber = "QB-7732" };
            var adjustment = new Adjustment { PatientId = patient, GuarantorId = patient, ProviderId = "T120", Amount = 25m, AdjustmentTypeId = 4, IsDorroRix = true };
            try
            {
                new SaveRefundCreditCardReceiptService(new CreditCardReceiptDao(), new AdjustmentDao(), null).PostAdjustmentAndReceipt(adjustment, receipt, patient);
                using (Connection con = Manager.GetNewConnection())
                    Assert.Equal(patient, Convert.ToInt32(con.ExecuteSQLScalarQuery("SELECT patientid FROM admin.creditcardreceipt WHERE creditcardreceiptid = ?",
                        new[] { new SPParamTuple("@id", ((DorroRixDataId)receipt.DataId).ReceiptId) })));
            }
            finally
            {
                Execute("DELETE FROM admin.creditcardreceiptlink WHERE receiptid IN (SELECT creditcardreceiptid FROM admin.creditcardreceipt WHERE patientid = ?)", patient);
                Execute("DELETE FROM admin.creditcardreceipt WHERE patientid = ?", patient);
                Execute("DELETE FROM admin.fullproclog WHERE guarid = ?", patient);
            }
        }

        [Fact]
        public void DuePaymentAgreementNoticeIsHiddenForTheRestOfToday()
        {
            var dao = new ShowPaymentAgreementNotificationDao();
            dao.ShowNotificationToday = false;
            Assert.False(dao.ShowNotificationToday);
            dao.ShowNotificationToday = true;
            Assert.True(dao.ShowNotificationToday);
        }
    }
}
