using Microsoft.Win32;
using Rallato.Common;
using Rallato.Common.QuickBill;
using Rallato.OptionProvider.Services;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Shared.Nondb;
using Xunit;

namespace Rallato.OptionProvider.Tests
{
    /// <summary>
    /// Options in the stand-in database (db/setup.sh must have run), the INF file and the registry.
    /// </summary>
    public class OptionProviderTests : System.IDisposable
    {
        // The sections the tests write are left empty, as a new office has them.
        public void Dispose() => NewConnection("Report", "Ledger", "QuickBill").Dispose();

        static Connection NewConnection(params string[] sectionsToClear)
        {
            Connection con = Manager.GetNewConnection();
            foreach (string section in sectionsToClear)
                con.ExecuteSQLNonQuery("DELETE FROM admin.options WHERE optionsection = ?", new[] { new SPParamTuple("@s", section) });
            return con;
        }

        [Fact]
        public void DatabaseOptionIsInsertedUpdatedAndReadBack()
        {
            var db = new DBOptionsProviderService(NewConnection("Report"));
            Assert.False(db.GetIsKeyInitialized(OptionSection.Report, OptionKey.DefaultDeliveryMethod));
            Assert.True(db.SetOptionValue(OptionSection.Report, OptionKey.DefaultDeliveryMethod, 5));
            Assert.True(db.SetOptionValue(OptionSection.Report, OptionKey.DefaultDeliveryMethod, true));
            Assert.True(db.GetOptionValue(OptionSection.Report, OptionKey.DefaultDeliveryMethod, false));
            Assert.True(db.SetOptionValue(OptionSection.Report, OptionKey.DefaultDeliveryMethod, "none"));
            Assert.Equal(7, db.GetOptionValue(OptionSection.Report, OptionKey.DefaultDeliveryMethod, 7));
        }

        [Fact]
        public void InfOptionIsWrittenAndMigratedKeyReadFromItsOldPlace()
        {
            var inf = new INFOptionsProviderService();
            Assert.True(inf.SetOptionValue(OptionKey.EnableEstatements, true));
            Assert.True(inf.GetOptionValue(OptionKey.EnableEstatements, false));
            RegFuncs.WriteInfValue("LEDGER", "ML_PrePayAdjCreditID", "12");
            Assert.Equal(12, inf.GetOptionValue(OptionKey.DefaultAllocationCreditAdjustmentTypeId, 0));
            Assert.True(inf.GetIsKeyInitialized(OptionKey.EnableEstatements));
            RegFuncs.WriteInfValue("QuickBill", "EnableEstatements", null);
            RegFuncs.WriteInfValue("LEDGER", "ML_PrePayAdjCreditID", null);
        }

        [Fact]
        public void RegistryOptionIsWrittenAndReadBack()
        {
            var reg = new RegOptionsProviderService();
            Assert.True(reg.SetOptionValue(OptionKey.EnableMailedStatements, "text"));
            Assert.Equal("text", reg.GetOptionValue(OptionKey.EnableMailedStatements, "none"));
            Assert.True(reg.GetIsKeyInitialized(OptionKey.EnableMailedStatements));
            Assert.Throws<System.InvalidCastException>(() => reg.GetOptionValue(OptionKey.EnableMailedStatements, 0));
            Assert.True(reg.SetOptionValue(OptionKey.EnableMailedStatements, 3));
            Assert.Equal(3, reg.GetOptionValue(OptionKey.EnableMailedStatements, 0));
            Registry.CurrentUser.OpenSubKey(@"Software\Pelnero Dental Systems, Inc.\Pelnero\QuickBill", true).DeleteValue("EnableMailedStatements");
            Assert.Equal(9, reg.GetOptionValue(OptionKey.EnableMailedStatements, 9));
        }

        [Fact]
        public void HybridIntReadsDatabaseThenInfThenDefault()
        {
            var con = NewConnection("Ledger");
            var hybrid = new HybridOptionsProviderService(con);
            RegFuncs.WriteInfValue("LEDGER", "ML_PrePayAdjDebitID", "5");
            Assert.Equal(5, hybrid.GetOptionValue(OptionKey.DefaultAllocationChargeAdjustmentTypeId, 7));
            RegFuncs.WriteInfValue("LEDGER", "ML_PrePayAdjDebitID", null);
            Assert.Equal(7, hybrid.GetOptionValue(OptionKey.DefaultAllocationChargeAdjustmentTypeId, 7));
            hybrid.SetOptionValue(OptionKey.DefaultAllocationChargeAdjustmentTypeId, 3);
            Assert.Equal(3, hybrid.GetOptionValue(OptionKey.DefaultAllocationChargeAdjustmentTypeId, 7));
        }

        [Fact]
        public void QuickBillSettingsAreKeptInTheOptionsStore()
        {
            var settings = new QuickBillSettingsService(new DBOptionsProviderService(NewConnection("Ledger", "QuickBill")));
            Assert.Equal(DeliveryMethod.PracticeDefault, settings.DefaultDeliveryMethod);
            settings.DefaultDeliveryMethod = DeliveryMethod.Mail | DeliveryMethod.Email;
            settings.IsPrePaymentAllocationEnabled = true;
            settings.DefaultAllocationCreditAdjustmentTypeId = 21;

            var reread = new QuickBillSettingsService(new DBOptionsProviderService(Manager.GetNewConnection()));
            Assert.Equal(DeliveryMethod.Mail | DeliveryMethod.Email, reread.DefaultDeliveryMethod);
            Assert.True(reread.IsPrePaymentAllocationEnabled);
            Assert.Equal(21, reread.DefaultAllocationCreditAdjustmentTypeId);
            Assert.False(reread.IsItemizeAllocationOffsettingEnabled);
        }
    }
}
