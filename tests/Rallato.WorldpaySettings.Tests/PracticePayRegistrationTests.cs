using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api.Express;
using Rallato.Common;
using Rallato.PORep.Misc;
using Pelnero.Common.Entities;
using Pelnero.Common.Entities.Worldpay;
using Brivino.Pos.Worldpay.Core.Express;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Rallato.OptionProvider.Services;
using Rallato.PaymentImport.DataAccess;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using TriPosStandIn;
using Xunit;

namespace Rallato.WorldpaySettings.Tests
{
    /// <summary>
    /// Saving the Practice Pay merchant credentials, joined as 077's WorldpaySettingsControllerFactory joins them: Express
    /// checks them (stubs/TriPosStandIn), 168's PracticePayRegistrationService registers them with the payments data
    /// service (stubs/RequestToPayStandIn, with the JWT of stubs/DataServicesStandIn) and keeps the registration id.
    /// </summary>
    public class PracticePayRegistrationTests : IDisposable
    {
        readonly PaymentStandIn express = new PaymentStandIn(47818);
        readonly Process[] services;

        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, Array.ConvertAll(values, v => new SPParamTuple("@p", v)));
        }

        static void Clean()
        {
            Sql("DELETE FROM admin.esuserinfo WHERE username = 'etrans-184'");
            Sql("DELETE FROM admin.options WHERE optionsection IN ('PracticePaySettings', 'PaymentMerchantCredentials')");
        }

        public PracticePayRegistrationTests()
        {
            Clean();
            Sql("INSERT INTO admin.esuserinfo (usertype, username, password, api_token) VALUES (?, 'etrans-184', 'pw', '')", (short)EServicesUserType.DataServices);
            string stubs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs");
            services = new[]
            {
                Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(stubs, "DataServicesStandIn", "dataservices_service.py")}\" 8792") { UseShellExecute = false }),
                Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(stubs, "RequestToPayStandIn", "requesttopay_service.py")}\" 8805") { UseShellExecute = false }),
            };
            Thread.Sleep(1000);
        }

        public void Dispose()
        {
            foreach (var service in services)
            {
                service.Kill();
                service.WaitForExit();
            }
            express.Dispose();
            Clean();
        }

        class Messages : IMessagePresenter
        {
            public void DisplayErrorMessage(MessageDetails errorDetails) { }
            public BrivinoDialogResult DisplayWarnMessage(MessageDetails messageDetails) => default(BrivinoDialogResult);
            public BrivinoDialogResult WarnUserWithQuestion(MessageDetails messageDetails) => default(BrivinoDialogResult);
            public void DisplayInfoMessage(MessageDetails messageDetails) { }
        }

        [Fact]
        public void CredentialsAreRegisteredAndTheRegistrationIdIsKept()
        {
            var settings = new GlobalWorldpaySettingsService(new GlobalWorldpaySettingsDao(new GlobalWorldpaySettingsXmlDao(new WorldpaySettingsLocator())), new OptionsDao(new DBOptionsProviderService()));
            var registration = new PracticePayRegistrationService(new DataServicesDao(), new PracticePaySettingsDao(), null);
            var save = new SaveWorldpaySettingsUseCase(registration, new WorldpayExpressHealthCheckUseCase(new ExpressService(), new TriPosHeaderData(settings), new Messages()), settings);

            Assert.Equal(WorldpaySettingsResult.Success, save.Execute(new DorroRixDataId(), new GlobalWorldpaySettings { AccountId = "1001", AccountToken = "PP-TOKEN", AcceptorId = "3928907" }));
            var kept = new PracticePaySettingsDao().Load();
            Assert.True(kept.RegisterWorldpayCredentials);
            Assert.False(string.IsNullOrEmpty(kept.CredentialsRegistrationId) || kept.CredentialsRegistrationId == "0");
            Assert.Equal("PP-TOKEN", settings.GetGlobalWorldpaySettings(new DorroRixDataId()).AccountToken);

            // Unregistering removes that registration at the service.
            Assert.Equal(WorldpaySettingsResult.Success, registration.UnregisterWorldpayCredentials(new DorroRixDataId()));
            Assert.False(new PracticePaySettingsDao().Load().RegisterWorldpayCredentials);
        }
    }
}
