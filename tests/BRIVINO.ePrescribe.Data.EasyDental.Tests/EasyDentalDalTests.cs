using System;
using System.Data.Odbc;
using System.Linq;
using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.Data.EasyDental;
using Xunit;

namespace BRIVINO.ePrescribe.Data.EasyDental.Tests
{
    // Runs on Easy Dental's database stand-in (schema easydental) through the stand-in for its ODBC driver, data source
    // "Easy Dental" (db/setup.sh), which reads the statements that TableDAL.Encrypt scrambles.
    public class EasyDentalDalTests
    {
        class Probe : TableDAL { }

        const string Source = "DSN=Easy Dental";

        static LocalData Connected()
        {
            using (var db = new OdbcConnection(Source))
            {
                db.Open();
                foreach (var sql in new[] {
                    "DELETE FROM erxallscriptbase_dat", "DELETE FROM notes_dat", "DELETE FROM notesconsenttable_dat", "DELETE FROM erxuserbase_dat",
                    "DELETE FROM erxpatbase_dat", "DELETE FROM pat_dat", "DELETE FROM address_dat", "DELETE FROM rscprov_dat", "DELETE FROM rscprac_dat",
                    "INSERT INTO erxallscriptbase_dat (erxallscriptsid, alloweduser, warndays, enabled, licenseid) VALUES (31, 4, 15, 1, '')",
                    "INSERT INTO notes_dat VALUES (63, 1, 'Accepted')",
                    "INSERT INTO address_dat VALUES (501, '12 Oak St', NULL, 'Salem', 'OR', '97301', '(503) 555-0101'), (502, '9 Elm Rd', NULL, 'Bend', 'OR', '97701', 'none')",
                    "INSERT INTO pat_dat VALUES (7001, 'Rivera', 'Maria', 'L', '1975-04-12', '123456789', 501, 'F', NULL, NULL), (7002, 'Chen', 'Tom', NULL, '1990-09-30', '', 502, 'M', '541-555-0199', NULL)",
                    "INSERT INTO rscprov_dat (rscid, type, inactive, title, last, first, initial, drugid, deaexpdate, deaschedule2, deaschedule3) VALUES " +
                        "('DDS1', 1, 0, 'DDS', 'Smith', 'Anna', 'B', 'AS1234567', '2027-01-31', 1, 0), ('DMD2', 1, 0, 'DMD', 'Lee', 'Paul', 'Q', NULL, NULL, 0, 1), ('HYG1', 2, 0, 'RDH', 'Ng', 'Kim', NULL, NULL, NULL, 0, 0)",
                    "INSERT INTO rscprac_dat VALUES ('MAIN', 'Salem Family Dental', '12 Oak St', NULL, 'Salem', 'OR', '97301', '(503) 555-0100', NULL, 1), ('EAST', 'Bend East Dental', NULL, NULL, 'Bend', 'OR', NULL, NULL, NULL, 0)" })
                    new OdbcCommand(sql, db).ExecuteNonQuery();
            }
            LocalData dal = new EasyDentalDAL();
            Assert.True(dal.Connect(new CommandLineParameters(new[] { "-ED", "-AS", "-U1", "DDS1", "-D", Source })));
            return dal;
        }

        [Fact]
        public void Connect_OpensTheGivenDataSourceAndRefusesAnUnknownOne()
        {
            LocalData dal = new EasyDentalDAL();
            Assert.False(dal.Connect(new CommandLineParameters(new[] { "-ED", "-D", "DSN=NoSuchSource" })));
            Assert.Throws<NullReferenceException>(() => dal.LicenseData.Get());
            Assert.True(dal.Connect(new CommandLineParameters(new[] { "-ED", "-D", Source })));
            Assert.False(dal.SchemaUpdateRequired());
            dal.Disconnect();
        }

        [Fact]
        public void Encrypt_ScramblesTheFirstFourCharactersBehindAKey()
        {
            var command = new System.Data.Odbc.OdbcCommand("SELECT 1");
            new Probe().Encrypt(command);
            var text = command.CommandText;
            Assert.Equal("SELECT 1".Length + 1, text.Length);
            Assert.Equal(" 1", text.Substring(text.Length - 2));
            Assert.Equal('S', (char)(text[1] ^ text[0]));
        }

        [Fact]
        public void Licence_IsReadAndWrittenBack()
        {
            var dal = Connected();
            var licence = dal.LicenseData.Get();
            Assert.Equal(4, licence.AllowedProviders);
            Assert.Equal("31", licence.AgreementUserId1);
            Assert.True(licence.AgreementAccepted);
            Assert.Equal(0, licence.InUseProviders);
            licence.AllowedProviders = 6;
            Assert.True(dal.LicenseData.Save(licence));
            Assert.Equal(6, dal.LicenseData.Get().AllowedProviders);
            licence.AgreementUserId1 = "32";
            Assert.False(dal.LicenseData.Save(licence));
            dal.Disconnect();
        }

        [Fact]
        public void OperatingMode_IsAddedThenChanged()
        {
            var dal = Connected();
            Assert.Equal(OperatingMode.None, dal.LocalPropertyData.GetOperatingMode());
            Assert.True(dal.LocalPropertyData.SaveOperatingMode(OperatingMode.NewCrop));
            Assert.Equal(OperatingMode.NewCrop, dal.LocalPropertyData.GetOperatingMode());
            Assert.True(dal.LocalPropertyData.SaveOperatingMode(OperatingMode.Standard));
            Assert.Equal(OperatingMode.Standard, dal.LocalPropertyData.GetOperatingMode());
            dal.Disconnect();
        }

        [Fact]
        public void Patients_AreReadWithTheirAddressAndPhone()
        {
            var dal = Connected();
            Patient maria = dal.PatientData.Get("7001", null, null, null);
            Assert.Equal("Rivera Maria 123-45-6789 Salem 5035550101", $"{maria.LastName} {maria.FirstName} {maria.SSN} {maria.City} {maria.Phone}");
            Assert.Equal(DateTime.MinValue, maria.LastUpload);
            Assert.Equal("5415550199", dal.PatientData.Get("7002", null, null, null).Phone);
            Assert.Null(dal.PatientData.Get("7003", null, null, null));
            maria.PatientGuid = Guid.NewGuid();
            Assert.True(dal.PatientData.Save(maria));
            Assert.Equal(maria.PatientGuid, dal.PatientData.Get("7001", null, null, null).PatientGuid);
            Assert.Equal(1, dal.PatientData.GetPatientCountBySite("", ""));
            dal.Disconnect();
        }

        [Fact]
        public void Providers_AreListedFilteredAndRead()
        {
            var dal = Connected();
            Assert.Equal("DDS1 DMD2 HYG1", string.Join(" ", dal.ProviderData.GetList().Select(p => p.LocalProviderId1).OrderBy(p => p)));
            Assert.True(dal.ProviderData.GetList().Single(p => p.LocalProviderId1 == "HYG1").Staff);
            Assert.Equal("DMD2", dal.ProviderData.GetFilteredList("x", "Lee").Single().LocalProviderId1);
            Provider anna = dal.ProviderData.Get("DDS1", null);
            Assert.Equal("Anna Smith AS1234567 2027 True False", $"{anna.FirstName} {anna.LastName} {anna.Dea} {anna.DeaExpireDate.Year} {anna.DeaSchedule2} {anna.DeaSchedule3}");
            Assert.Equal(2, dal.ProviderData.GetCount("1", null));
            dal.Disconnect();
        }

        [Fact]
        public void Sites_AreListedAndTheEnrolmentSaved()
        {
            var dal = Connected();
            Assert.Equal("EAST:False MAIN:True", string.Join(" ", dal.SiteData.GetList().Select(s => s.LocalSiteId1 + ":" + s.Enabled).OrderBy(s => s)));
            Site site = dal.SiteData.Get(null, null);
            site.Enabled = null;
            site.LicenseId = Guid.NewGuid();
            Assert.True(dal.SiteData.Save(site));
            Site saved = dal.SiteData.Get(null, null);
            Assert.Null(saved.Enabled);
            Assert.Equal(site.LicenseId, saved.LicenseId);
            dal.Disconnect();
        }

        [Fact]
        public void Users_AreSavedReadAndListed()
        {
            var dal = Connected();
            var guid = Guid.NewGuid();
            Assert.True(dal.UserData.Save(new User { LocalUserId1 = "DDS1", eRxUserName = "asmith", eRxUserGuid = guid, AdminRights = true, ProviderType = ProviderType.Doctor, Enabled = true }));
            Assert.True(dal.UserData.Save(new User { LocalUserId1 = "DMD2", eRxUserName = "plee", eRxUserGuid = Guid.NewGuid(), ProviderType = ProviderType.Doctor }));
            User anna = dal.UserData.Get("DDS1", null);
            Assert.Equal("asmith Smith True", $"{anna.eRxUserName} {anna.LastName} {anna.AdminRights}");
            anna.AdminRights = false;
            Assert.True(dal.UserData.Save(anna));
            Assert.False(dal.UserData.Get(guid).AdminRights);
            Assert.Equal("DDS1:True DMD2:False", string.Join(" ", dal.UserData.GetList("", "").Select(u => u.LocalUserId1 + ":" + u.Enabled).OrderBy(u => u)));
            Assert.Equal(2, dal.UserData.GetTotalUserCountBySite("", ""));
            Assert.Equal(2, dal.LicenseData.Get().InUseProviders);
            dal.Disconnect();
        }
    }
}
