using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Core.UI;
using Brivino.Pos.Worldpay.Core.Express;
using Brivino.Pos.Worldpay.Core.Settings;
using Brivino.TriPos.Api.Express;
using Pelnero.BillingStatements.DataAccess;
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Entities;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities.Worldpay;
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
    /// The QuickBill screen's Worldpay jobs, joined as 077's WorldpaySettingsControllerFactory joins them: 188's
    /// QuickBillService registers the credentials with QuickBill (the loopback stand-in, stubs/QuickBillStandIn,
    /// host from QuickBill.txt) and 188's QuickBillAccountSettingsDao lists the QuickBill accounts; Express is the
    /// triPOS/Express stand-in (App.config). QuickBill account 9184 is an esuserinfo row of type 2.
    /// </summary>
    public class QuickBillWorldpayTests : IDisposable
    {
        const string Account = "9184";
        readonly Process quickBill;
        readonly PaymentStandIn express = new PaymentStandIn(47818);
        readonly Messages messages = new Messages();

        class Messages : IMessagePresenter
        {
            public readonly List<string> Shown = new List<string>();
            public void DisplayErrorMessage(MessageDetails errorDetails) => Shown.Add(errorDetails.Message);
            public BrivinoDialogResult DisplayWarnMessage(MessageDetails messageDetails) { Shown.Add(messageDetails.Message); return default(BrivinoDialogResult); }
            public BrivinoDialogResult WarnUserWithQuestion(MessageDetails messageDetails) { Shown.Add(messageDetails.Message); return default(BrivinoDialogResult); }
            public void DisplayInfoMessage(MessageDetails messageDetails) => Shown.Add(messageDetails.Message);
        }

        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, Array.ConvertAll(values, v => new SPParamTuple("@p", v)));
        }

        static void Clean()
        {
            Sql("DELETE FROM admin.esuserinfo WHERE api_token = ?", Account);
            Sql("DELETE FROM admin.options WHERE optionkey = ?", Account);
        }

        public QuickBillWorldpayTests()
        {
            Clean();
            // A registered QuickBill account: its logon (esuserinfo type 2) and the statement settings kept with it.
            Sql("INSERT INTO admin.esuserinfo (userid, usertype, username, password, api_token) VALUES (918400, 2, 'Front office', 'secret', ?)", Account);
            Sql("INSERT INTO admin.options (optionsection, optionkey, optionvalue) VALUES ('QuickBill', ?, '{\"Color\":\"Blue\",\"CreditCard\":\"MV\",\"IsDefault\":true,\"EstatementsEnabled\":1}')", Account);
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "QuickBillStandIn", "quickbill_service.py");
            quickBill = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" 47861") { UseShellExecute = false });
            for (int i = 0; i < 50 && !Listening(); i++) Thread.Sleep(100);
        }

        static bool Listening()
        {
            try { using (new System.Net.Sockets.TcpClient("127.0.0.1", 47861)) return true; } catch { return false; }
        }

        public void Dispose()
        {
            quickBill.Kill();
            quickBill.WaitForExit();
            express.Dispose();
            Clean();
        }

        static GlobalWorldpaySettingsService Settings() =>
            new GlobalWorldpaySettingsService(new GlobalWorldpaySettingsDao(new GlobalWorldpaySettingsXmlDao(new WorldpaySettingsLocator())), new OptionsDao(new DBOptionsProviderService()));

        static QuickBillDataId QuickBillId() => new QuickBillDataId { AccountId = Account, Password = "secret" };

        static GlobalWorldpaySettings Credentials(string token) => new GlobalWorldpaySettings { AccountId = "1001", AccountToken = token, AcceptorId = "3928907" };

        [Fact]
        public void SavingQuickBillCredentialsStopsAtTheLockedRsaComponent()
        {
            var save = new SaveWorldpaySettingsUseCase(new QuickBillService(new QuickBillAccountSettingsDao(), new EncryptRsa()),
                new WorldpayExpressHealthCheckUseCase(new ExpressService(), new TriPosHeaderData(Settings()), messages), Settings());
            // Express accepts the credentials; QuickBill's public key comes back, but Chilkat's RSA works only with a
            // purchased unlock code, so nothing is encrypted, QuickBill refuses the credentials and nothing is kept.
            Assert.Equal(WorldpaySettingsResult.InvalidData, save.Execute(QuickBillId(), Credentials("QB-TOKEN")));
            Assert.Empty(messages.Shown);
            Assert.True(string.IsNullOrEmpty(Settings().GetGlobalWorldpaySettings(QuickBillId()).AccountToken));
            Assert.Equal(WorldpaySettingsResult.Failed, save.Execute(QuickBillId(), Credentials(" ")));   // a blank token is refused before any call
        }

        [Fact]
        public void QuickBillAccountsAreOfferedForImportAndReloaded()
        {
            Settings().SaveGlobalWorldpaySettings(QuickBillId(), Credentials("QB-TOKEN"));
            var sources = new CredentialSourcesService(Settings(), new QuickBillAccountSettingsDao(), new DataServicesCredentialsDao(), new FeatureFlipperDao()).LoadAll();
            var quickBill = sources.Single(s => s.Name == "QuickBill (" + Account + ")");
            Assert.Equal("QB-TOKEN", quickBill.Settings.AccountToken);

            // Reloading reads the stored (encrypted) record back in clear.
            var reloaded = new ReloadWorldpaySettingsController(Settings()).Reload(QuickBillId());
            Assert.Equal(new[] { "1001", "QB-TOKEN", "3928907", "QuickBillTerminal" },
                new[] { reloaded.AccountId, reloaded.AccountToken, reloaded.AcceptorId, reloaded.TerminalId });
        }
    }
}
