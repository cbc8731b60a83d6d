using System.Collections.Generic;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Worldpay.Core.Settings;
using Pelnero.Common.Entities;
using Pelnero.Common.Entities.Worldpay;
using Rallato.Common;
using Rallato.Common.Mvvm;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.WorldpaySettings.DataAccess;
using Xunit;

namespace Rallato.WorldpaySettings.Tests
{
    /// <summary>
    /// The merchant credential records live in admin.options of the stand-in database (db/setup.sh),
    /// one per product under section PaymentMerchantCredentials.
    /// </summary>
    public class WorldpaySettingsTests
    {
        const string Section = "PaymentMerchantCredentials";

        static object Value(string key)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLScalarQuery("SELECT optionvalue FROM admin.options WHERE optionsection = ? AND optionkey = ?",
                    new SPParamTuple("s", Section), new SPParamTuple("k", key));
        }

        static void Store(string key, string value)
        {
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery("DELETE FROM admin.options WHERE optionsection = ? AND optionkey = ?", new SPParamTuple("s", Section), new SPParamTuple("k", key));
                con.ExecuteSQLNonQuery("INSERT INTO admin.options (optionsection, optionkey, optionvalue) VALUES (?, ?, ?)",
                    new SPParamTuple("s", Section), new SPParamTuple("k", key), new SPParamTuple("v", value));
            }
        }

        [Fact]
        public void RemovingOneProductsCredentialsLeavesTheOthers()
        {
            Store("DorroRix", "{\"AccountId\":\"1001\"}");
            Store("RequestToPay", "{\"AccountId\":\"2002\"}");
            try
            {
                new WorldpayOptionsDao().RemoveMerchantCredentialsRecord(new DorroRixDataId());
                Assert.Null(Value("DorroRix"));
                Assert.Equal("{\"AccountId\":\"2002\"}", Value("RequestToPay"));

                // Insurance pay keeps its credentials under DorroRix's key but has a terminal of its own.
                Assert.Equal("DorroRix", WorldpayDataIdConverter.GetSettingsId(new InsurancePayDataId()));
                Assert.Equal("InsurancePayTerminal", WorldpayDataIdConverter.GetTerminalId(new InsurancePayDataId()));
                Assert.Equal(string.Empty, WorldpayDataIdConverter.GetName(new ProductRegistrationDataId(false)));
            }
            finally
            {
                using (Connection con = Manager.GetNewConnection())
                    con.ExecuteSQLNonQuery("DELETE FROM admin.options WHERE optionsection = ?", new SPParamTuple("s", Section));
            }
        }

        [Fact]
        public void RegistrationCodeIsTheMd5OfTheCredentials()
        {
            var controller = new WorldpayRegistrationCodeController(new WorldpayRegistrationCodeUseCase());
            string code = controller.GetRegistrationCode("1001", "TOKEN-A", "3928907");

            using (var md5 = System.Security.Cryptography.MD5.Create())
                Assert.Equal(System.BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes("1001TOKEN-A3928907"))).Replace("-", "").ToLowerInvariant(), code);
            Assert.True(controller.IsRegistrationCodeVerified(code.ToUpperInvariant(), "1001", "TOKEN-A", "3928907"));
            Assert.False(controller.IsRegistrationCodeVerified(code, "1001", "TOKEN-B", "3928907"));
            Assert.Equal("0", controller.GetRegistrationCode("", " ", null));
        }

        [Fact]
        public void BlankCredentialsAreRefusedBeforeAnyCall()
        {
            var useCase = new SaveWorldpaySettingsUseCase(null, null, null);
            var settings = new GlobalWorldpaySettings { AccountId = "1001", AccountToken = " ", AcceptorId = "3928907" };
            Assert.Equal(WorldpaySettingsResult.Failed, useCase.Execute(new DorroRixDataId(), settings));
        }

        class Invoker : IInvoker
        {
            public void ExecuteOrInvoke(System.Action action) => action();
        }

        [Fact]
        public void CredentialsAreImportedFromTheChosenProduct()
        {
            var quickBill = new ImportCredentialsData { Name = "QuickBill (12)", Settings = new GlobalWorldpaySettings { AccountId = "12", AccountToken = "QB-TOKEN", AcceptorId = "777" } };
            var model = new WorldpaySettingsViewModel(new Invoker(), new CommandFactoryWpf())
            {
                RegisterWorldpayCredentials = true,
                ImportCredentialsSource = new List<ImportCredentialsData> { quickBill }
            };
            model.SelectedImportCredentialsSource = quickBill;
            Assert.True(model.ImportCredentialsCommand.CanExecute(null));
            model.ImportCredentialsCommand.Execute(null);
            Assert.Equal(new[] { "12", "QB-TOKEN", "777" }, new[] { model.AccountIdText, model.AccountTokenText, model.AcceptorIdText });

            // Turning registration off clears what was imported.
            model.RegisterWorldpayCredentials = false;
            Assert.Equal(string.Empty, model.AccountIdText);
        }
    }
}
