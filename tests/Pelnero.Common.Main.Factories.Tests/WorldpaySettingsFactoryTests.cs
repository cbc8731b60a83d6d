using Brivino.Pos.Worldpay.Core.Settings;
using Pelnero.BillingStatements.Entities;
using Pelnero.Common.Main;
using Pelnero.DorroRix.DataAccess;
using Pelnero.DorroRix.DataAccess.Worldpay;
using Rallato.OptionProvider.Services;
using Rallato.Persist.Core;
using Rallato.WorldpaySettings;
using Xunit;

namespace Pelnero.Common.Main.Factories.Tests
{
    /// <summary>
    /// The Worldpay settings panel's factories as the QuickBill container (278's LaunchQuickBillSettings) assigns
    /// them; the settings live in admin.options of the stand-in database (db/setup.sh).
    /// </summary>
    public class WorldpaySettingsFactoryTests
    {
        const string Account = "7731";

        static void Clean()
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery($"DELETE FROM admin.options WHERE optionkey = '{Account}'");
        }

        [Fact]
        public void ReloadThroughTheContainersFactoryReadsTheSavedCredentials()
        {
            Clean();
            try
            {
                IocContainerQuickBill.Initialize();
                var id = new QuickBillDataId { AccountId = Account, Password = "secret" };
                new GlobalWorldpaySettingsService(new GlobalWorldpaySettingsDao(new GlobalWorldpaySettingsXmlDao(new WorldpaySettingsLocator())),
                    new OptionsDao(new DBOptionsProviderService()))
                    .SaveGlobalWorldpaySettings(id, new GlobalWorldpaySettings { AccountId = "1001", AccountToken = "TOKEN-77", AcceptorId = "3928907" });

                var reloaded = ReloadWorldpaySettingsController.Factory.Make().Reload(id);
                Assert.Equal(new[] { "1001", "TOKEN-77", "3928907" }, new[] { reloaded.AccountId, reloaded.AccountToken, reloaded.AcceptorId });
                Assert.True(string.IsNullOrEmpty(ReloadWorldpaySettingsController.Factory.Make().Reload(new QuickBillDataId { AccountId = "0" }).AccountToken));
            }
            finally
            {
                Clean();
            }
        }
    }
}
