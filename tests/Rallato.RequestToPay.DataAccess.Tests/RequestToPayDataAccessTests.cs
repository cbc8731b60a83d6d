using Pelnero.Common.Entities.Worldpay;
using Rallato.PaymentImport.Entities;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.Persist.Core;
using Rallato.RequestToPay.Entities;
using Xunit;

namespace Rallato.RequestToPay.DataAccess.Tests
{
    /// <summary>
    /// Request-to-Pay settings in the options table of the database stand-in (db/setup.sh), and the
    /// checks a text payment request passes before it is sent.
    /// </summary>
    public class RequestToPayDataAccessTests : IDataServicesCredentialsDao
    {
        private string userName = "";

        public bool Exists() => true;
        public DataServicesSettings Load() => new DataServicesSettings { UserName = userName };

        [Fact]
        public void RegistrationFlagIsSavedAsTheSettingsRecord()
        {
            var dao = new RequestToPaySettingsDao();
            var registration = new RequestToPayRegistrationService(dao);
            try
            {
                Assert.Equal(WorldpaySettingsResult.Success, registration.RegisterWorldpayCredentials(new RegisterWorldpayCredentialsRequest()));
                Assert.True(dao.Load().RegisterWorldpayCredentials);
                Assert.Equal(WorldpaySettingsResult.Success, registration.UnregisterWorldpayCredentials(null));
                Assert.False(dao.Load().RegisterWorldpayCredentials);

                // A stored value that is not the settings' JSON reads as the defaults.
                Assert.True(Rallato.PORep.Misc.OptionsRecord.SetOptionsValue("RequestToPaySettings", "Data", "{not json"));
                var settings = dao.Load();
                Assert.False(settings.RegisterWorldpayCredentials);
                Assert.True(settings.TextToPayEnabled);
            }
            finally
            {
                using (Connection con = Manager.GetNewConnection())
                    con.ExecuteSQLNonQuery("DELETE FROM admin.options WHERE optionsection = 'RequestToPaySettings'");
            }
        }

        [Fact]
        public void PaymentRequestNeedsAnAccountAndAPhoneNumber()
        {
            var service = new SendPaymentRequestService(null, this, null, null, null);
            var result = service.SendRequestToPayRequest(5, "Ann Lee", 25m, "", null);
            Assert.Equal(global::RequestToPay.Entities.SendRequestToPayResponse.Failed, result.Response);
            Assert.Equal("eTrans account not found.", result.ErrorMessage.Message);

            userName = "etrans-1001";
            result = service.SendRequestToPayRequest(5, "Ann Lee", 25m, " ", null);
            Assert.Equal("No phone number provided.", result.ErrorMessage.Message);
        }
    }
}
