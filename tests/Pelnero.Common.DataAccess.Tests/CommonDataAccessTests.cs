using System;
using System.IO;
using Microsoft.Win32;
using Pelnero.Common.Entities;
using Rallato.Common.Security;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Finance;
using Rallato.Shared.Nondb;
using Xunit;

namespace Pelnero.Common.DataAccess.Tests
{
    /// <summary>
    /// The database parts need the stand-in database (db/setup.sh); the INF file is the suite's
    /// (Data/RallatoData.inf beside the tests), the registry Mono's file registry.
    /// </summary>
    public class CommonDataAccessTests
    {
        const string PelneroKey = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";

        class LearnEditionFactory : Brivino.Core.IFactory<LearnEditionServices>
        {
            public LearnEditionServices Make() => new LearnEditionServices(new LearnEditionDao());
        }

        static int Execute(string sql, params SPParamTuple[] args)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLNonQuery(sql, args);
        }

        [Fact]
        public void PracticePayAndLearnEditionFlagsAreRead()
        {
            var flags = new FeatureFlipperDao();
            try
            {
                RegFuncs.WriteInfString("Features", "PracticePayEnabled", "1");
                Assert.True(flags.IsPracticePayEnabled());
                RegFuncs.WriteInfString("Features", "PracticePayEnabled", "yes");
                Assert.False(flags.IsPracticePayEnabled());

                // The host (077) sets the factory; the flag is the registry's GENERAL\InsCat = 3.
                LearnEditionServices.Factory = new LearnEditionFactory();
                RegFuncs.WriteAppSettings("GENERAL", "InsCat", "3");
                Assert.True(flags.IsLearnEdition());
            }
            finally
            {
                RegFuncs.WriteInfString("Features", "PracticePayEnabled", null);
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(PelneroKey + "GENERAL", true))
                    key?.DeleteValue("InsCat", false);
            }
        }

        [Fact]
        public void IniFileIsParsedAndSavedWithTheChange()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "[Paths]\nImages=/srv/images\nthis line is broken\nBlank=  \n");
                var ini = new IniFileDao();
                ini.Open(file);
                Assert.Equal("/srv/images", ini.GetString("Paths", "Images", "?"));
                Assert.Equal("default", ini.GetString("Paths", "Blank", "default"));
                ini.WriteString("Remote", "Port", "6597");
                ini.Save();

                var reread = new IniFileDao();
                reread.Open(file);
                Assert.Equal("6597", reread.GetString("Remote", "Port", "?"));
                Assert.DoesNotContain("broken", File.ReadAllText(file));

                var missing = new IniFileDao();
                missing.Open(file + ".missing");
                Assert.Equal("default", missing.GetString("Paths", "Images", "default"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AnIniFileLockedWhileOpenedKeepsItsSettingsOnSave()
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "[Paths]\nImages=/srv/images\n");
                var ini = new IniFileDao();
                using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    ini.Open(file);
                ini.WriteString("Remote", "Port", "6597");
                ini.Save();

                Assert.Contains("Images=/srv/images", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void RightsAreCheckedThroughTheCore()
        {
            IPasswordCheckService passwords = new PasswordCheckService();
            try
            {
                Assert.True(passwords.CheckRights(EPermission.LedgerOpen));
                Environment.SetEnvironmentVariable("RALLATO_DENIED_RIGHTS", ((short)EPermission.LedgerOpen).ToString());
                Assert.False(passwords.CheckRights(EPermission.LedgerOpen, 0, out string userId));
                Assert.Equal(string.Empty, userId);
                Assert.False(passwords.DoesUserHaveRight("ABC", EPermission.LedgerOpen));
                Assert.True(passwords.CheckRights(EPermission.NoPasswordRequired));
            }
            finally
            {
                Environment.SetEnvironmentVariable("RALLATO_DENIED_RIGHTS", null);
            }
        }

        [Fact]
        public void PaymentAgreementDefaultsAndInsurancePaySwitchAreSavedAndReadBack()
        {
            Execute("DELETE FROM admin.options WHERE optionsection IN ('PaymentAgreement', 'InsurancePay')");
            try
            {
                var dao = new PaymentAgreementDefaultSettingDao();
                Assert.False(dao.Get().OnlyApplyFromPaymentAgreementOptions);
                dao.Save(new PaymentAgreementSettingsData { OnlyApplyFromPaymentAgreementOptions = true, DisplayPaymentAgreementsDueNotifications = false });
                PaymentAgreementSettingsData read = dao.Get();
                Assert.True(read.OnlyApplyFromPaymentAgreementOptions);
                Assert.False(read.DisplayPaymentAgreementsDueNotifications);

                var insurancePay = new InsurancePayFeatureDao();
                Assert.Equal("InsurancePay", insurancePay.PayFeatureName);   // the name 130's settings view asks 132's PayFeatureService for
                Assert.False(insurancePay.IsPayFeatureAvailable());
                insurancePay.SetPayFeatureAvailableTo(true);
                Assert.True(insurancePay.IsPayFeatureAvailable());
            }
            finally
            {
                Execute("DELETE FROM admin.options WHERE optionsection IN ('PaymentAgreement', 'InsurancePay')");
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(PelneroKey + "General", true))
                    key?.DeleteValue("DisplayPaymentAgreementsDueNotifications", false);
            }
        }

        [Fact]
        public void StatementStatusIsStoredUnlessItIsAProgressStep()
        {
            var submission = new SPParamTuple("@s", 990017);
            Execute("DELETE FROM admin.accountsubmissionstatus WHERE submissionid = ?", submission);
            try
            {
                var dao = new StatementStatusDao();
                Assert.True(dao.Add(new StatementStatus { SubmissionId = 990017, StatementRefNum = 9001, StatusDate = new DateTime(2026, 12, 2, 10, 30, 0), StatusType = AccountSubmissionStatusType.Mailed, StatusCode = AccountSubmissionStatusCode.Delivered, Message = "left the print house" }));
                Assert.True(dao.Add(new StatementStatus { SubmissionId = 990017, StatementRefNum = 9001, StatusDate = DateTime.Now, StatusCode = AccountSubmissionStatusCode.RebuildingZipFile }));

                using (Connection con = Manager.GetNewConnection())
                {
                    var rows = con.ExecuteSQLQuerySelect<AccountSubmissionStatusRecord>("SELECT * FROM admin.accountsubmissionstatus WHERE submissionid = ?", submission);
                    Assert.Single(rows);
                    Assert.Equal(9001, rows[0].StatementRefNum);
                    Assert.Equal((byte)AccountSubmissionStatusCode.Delivered, rows[0].Status);
                    Assert.Equal((byte)AccountSubmissionStatusType.Mailed, rows[0].StatusType);
                    Assert.Equal("left the print house", rows[0].Message);
                }
            }
            finally
            {
                Execute("DELETE FROM admin.accountsubmissionstatus WHERE submissionid = ?", submission);
            }
        }
    }
}
