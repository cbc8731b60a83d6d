using System;
using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.Data.Specialty;
using iAnywhere.Data.SQLAnywhere;
using Xunit;

namespace BRIVINO.ePrescribe.Data.Specialty.Tests
{
    // Runs on the PostgreSQL stand-in (db/setup.sh) through the SQL Anywhere client stand-in; each test connects as
    // the ePrescribe window does and applies 029's schema update first (nothing when it is applied already).
    public class SpecialtyDalTests
    {
        const string StandIn = "UID=admin;PWD=ADMIN";

        static SpecialtyDAL Connected()
        {
            var dal = new SpecialtyDAL();
            Assert.True(dal.Connect(new CommandLineParameters(new string[0]) { Database = "Connectstring=" + StandIn }));
            Assert.True(dal.UpdateSchema());
            return dal;
        }

        // The practice's own rows (the Specialty program writes them), with the values as parameters.
        static void Exec(string sql, params object[] values)
        {
            var connection = new SAConnection(StandIn);
            connection.Open();
            using (SACommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                foreach (object value in values) command.Parameters.Add(new SAParameter("", value));
                command.ExecuteNonQuery();
            }
            connection.Close();
        }

        [Fact]
        public void Connect_TakesTheAuthenticationOptionAndRefusesAWrongDataSource()
        {
            Assert.True(new SpecialtyDAL().Connect(new CommandLineParameters(new string[0]) { Database = "Connectstring=" + StandIn }));
            Assert.False(new SpecialtyDAL().Connect(new CommandLineParameters(new string[0]) { Database = "UID=admin;PWD=wrong" }));
            Assert.False(new SpecialtyDAL().Connect(new CommandLineParameters(new string[0]) { Database = "" }));
        }

        [Fact]
        public void UpdateSchema_LeavesNothingPendingAndASecondRunAppliesNothing()
        {
            SpecialtyDAL dal = Connected();
            Assert.False(dal.SchemaUpdateRequired());
            string last = null;
            dal.SchemaUpdateProgress += (s, e) => last = e.Message;
            Assert.True(dal.UpdateSchema());
            Assert.EndsWith("The database is up-to-date", last);
            dal.Disconnect();
        }

        [Fact]
        public void LicenseAgreementAndOperatingMode_AreSavedAndReadBackThroughThePropertyProcedures()
        {
            SpecialtyDAL dal = Connected();
            Assert.True(dal.LicenseData.Save(new License { AgreementAccepted = true, AgreementUserId1 = "jdoe" }));
            License license = dal.LicenseData.Get();
            Assert.True(license.AgreementAccepted);
            Assert.Equal("jdoe", license.AgreementUserId1);
            Assert.Equal(0, license.AllowedProviders); // no licence is shipped
            Assert.True(dal.LicenseData.Save(new License { AgreementAccepted = false, AgreementUserId1 = "" }));
            Assert.True(dal.LocalPropertyData.SaveOperatingMode(OperatingMode.ePrescribe));
            Assert.Equal(OperatingMode.ePrescribe, dal.LocalPropertyData.GetOperatingMode());
            dal.Disconnect();
        }

        [Fact]
        public void Sites_AreSavedAndListedWithTheirGroupParent()
        {
            SpecialtyDAL dal = null;
            try
            {
                Exec("INSERT INTO dba.locations (location_id, short_name, name, city, state) VALUES (901, 'T1', 'Test Parent', 'Springfield', 'IL'), (902, 'T2', 'Test Child', ?, 'IL')", "Shelbyville");
                dal = Connected();
                Assert.True(dal.SiteData.Save(new Site { LocalSiteId1 = "902", Enabled = true, MemberOfSiteId1 = "901", Grouping = SiteGrouping.GroupChild, TimeZone = "CST" }));
                SiteListItem child = dal.SiteData.GetList().Find(s => s.LocalSiteId1 == "902");
                Assert.Equal("Test Parent", child.MemberOf);
                Assert.True(child.Enabled);
                Assert.Equal(SiteGrouping.GroupChild, child.Grouping);
                Site site = dal.SiteData.Get("902", null);
                Assert.Equal("Shelbyville", site.City);
                Assert.Equal("Test Parent", site.MemberOfSiteName);
                Assert.Equal(1, dal.SiteData.GetMemberCount("901", null));
            }
            finally
            {
                dal?.Disconnect();
                Exec("DELETE FROM dba.erx_site WHERE location_id IN (901, 902); DELETE FROM dba.locations WHERE location_id IN (901, 902)");
            }
        }

        [Fact]
        public void PatientsAndProviders_AreReadAndTheirLinkSaved()
        {
            SpecialtyDAL dal = null;
            try
            {
                Exec("INSERT INTO dba.locations (location_id, name) VALUES (911, 'Provider Site');"
                    + " INSERT INTO dba.doctor (doctor_id, location_id, last_name, first_name, specialty, npi) VALUES (9101, 911, 'Moss', 'Ann', 'S', ?), (9102, 911, 'Mays', 'Bo', NULL, NULL);"
                    + " INSERT INTO dba.master (patient_id, last_name, first_name, ssn, city) VALUES (9111, 'Pike', 'Cy', '123456789', ?), (9112, 'Pool', 'Di', NULL, NULL)", "1234567890", "Ogden");
                dal = Connected();
                Assert.Equal(new[] { "Mays", "Moss" }, dal.ProviderData.GetList("911", null).ConvertAll(p => p.LastName));
                Assert.Equal(new[] { "Moss" }, dal.ProviderData.GetFilteredList("910", "Mo").ConvertAll(p => p.LastName));
                Provider moss = dal.ProviderData.Get("9101", null);
                Assert.Equal("OMF", moss.SpecialtyCd);
                Assert.Equal("1234567890", moss.Npi);
                Assert.Equal(2, dal.ProviderData.GetCount("911", null));

                Patient pike = dal.PatientData.Get("9111", null, "911", null);
                Assert.Equal("123-45-6789", pike.SSN);
                Assert.Equal("Ogden", pike.City);
                var guid = Guid.NewGuid();
                Assert.True(dal.PatientData.Save(new Patient { LocalPatientId1 = "9111", PatientGuid = guid, LocalSiteId1 = "911" }));
                Assert.Equal(guid, dal.PatientData.Get("9111", null, "911", null).PatientGuid);
                Assert.Equal(1, dal.PatientData.GetPatientCountBySite("911", null));
                Assert.Null(dal.PatientData.Get("9199", null, "911", null));
            }
            finally
            {
                dal?.Disconnect();
                Exec("DELETE FROM dba.erx_patient WHERE patient_id IN (9111, 9112); DELETE FROM dba.master WHERE patient_id IN (9111, 9112);"
                    + " DELETE FROM dba.doctor WHERE doctor_id IN (9101, 9102); DELETE FROM dba.locations WHERE location_id = 911");
            }
        }

        [Fact]
        public void LogonUsers_BecomeEPrescribeUsersAndAreDeletedAgain()
        {
            SpecialtyDAL dal = null;
            try
            {
                Exec("INSERT INTO dba.locations (location_id, name) VALUES (921, 'User Site'); INSERT INTO dba.doctor (doctor_id, location_id, last_name, first_name) VALUES (9201, 921, 'Reyes', 'Al');"
                    + " INSERT INTO dba.logon (logon_id, user_name, first_name, last_name, level) VALUES (9211, 'areyes', 'Al', 'Reyes', 3), (9212, ?, 'Flo', 'Grant', 1)", "fgrant");
                dal = Connected();
                LogonUser staff = dal.LogonUserData.GetList().Find(u => u.LogonUserId == "9212");
                Assert.Equal("fgrant", staff.UserName);
                Assert.Null(staff.Enabled); // not an ePrescribe user yet: Select Logon User offers it
                Assert.Equal(3, dal.LogonUserData.Get("9211").Level);

                var guid = Guid.NewGuid();
                Assert.True(dal.UserData.Save(new User { LocalUserId1 = "9211", LocalProviderId1 = "9201", eRxUserGuid = guid, eRxUserName = "areyes_erx", LocalSiteId1 = "921", Enabled = true }));
                Assert.True(dal.UserData.Save(new User { LocalUserId1 = "9212", eRxUserName = "fgrant_erx", LocalSiteId1 = "921", Enabled = true, Email = "flo@example.com" }));
                Assert.Equal(new[] { "Reyes , Al", "Grant, Flo" }, dal.UserData.GetList("921", null).ConvertAll(u => u.FullName));
                User prescriber = dal.UserData.Get(guid);
                Assert.Equal("9201", prescriber.LocalProviderId1);
                Assert.Equal("Reyes", prescriber.LastName);
                Assert.Equal("flo@example.com", dal.UserData.Get("9212", null).Email);
                Assert.Equal(2, dal.UserData.GetTotalUserCountBySite("921", null));
                Assert.True(dal.LogonUserData.GetList().Find(u => u.LogonUserId == "9212").Enabled);

                Assert.True(dal.UserData.Delete("9212", null));
                Assert.Null(dal.UserData.Get(Guid.NewGuid()));
                Assert.Equal(1, dal.UserData.GetTotalUserCountBySite("921", null));
            }
            finally
            {
                dal?.Disconnect();
                Exec("DELETE FROM dba.erx_user WHERE logon_id IN (9211, 9212); DELETE FROM dba.logon WHERE logon_id IN (9211, 9212);"
                    + " DELETE FROM dba.doctor WHERE doctor_id = 9201; DELETE FROM dba.locations WHERE location_id = 921");
            }
        }

        [Fact]
        public void Medications_GoToTheWrittenRxOrTheHistoryAndAreUpdatedByTheirGuid()
        {
            SpecialtyDAL dal = null;
            var written = new Medication { ePrescribeId = Guid.NewGuid(), LocalPatientId1 = "9311", LocalProviderId1 = "9301", MedicationName = "Amoxicillin", Quantity = "30", MedicationForm = "capsule", Refills = "0" };
            var history = new Medication { ePrescribeId = Guid.NewGuid(), LocalPatientId1 = "9311", MedicationName = "Ibuprofen", Quantity = "20", TransmissionStatus = TransmissionStatus.ERxTransmitted };
            try
            {
                Exec("INSERT INTO dba.master (patient_id, last_name) VALUES (9311, ?)", "Hale");
                dal = Connected();
                Assert.True(dal.MedicationData.Save(written));
                Assert.True(dal.MedicationData.Save(history));
                string rxId = written.LocalMedicationId, hxId = history.LocalMedicationId;
                written.Refills = "2";
                history.Quantity = "40";
                Assert.True(dal.MedicationData.Save(written));
                Assert.True(dal.MedicationData.Save(history));
                Assert.Equal(rxId, written.LocalMedicationId);
                Assert.Equal(hxId, history.LocalMedicationId);

                var connection = new SAConnection(StandIn);
                connection.Open();
                using (SACommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT r.qty_form || ' ' || r.refills || ' ' || CAST(h.quantity AS integer) FROM dba.rx_written r, dba.endochartmedicationhx h WHERE r.rx_id = ? AND h.medication_id = ?";
                    command.Parameters.Add(new SAParameter("", int.Parse(rxId)));
                    command.Parameters.Add(new SAParameter("", int.Parse(hxId)));
                    Assert.Equal("30 capsule 2 40", command.ExecuteScalar());
                }
                connection.Close();
            }
            finally
            {
                dal?.Disconnect();
                Exec("DELETE FROM dba.erx_rx WHERE erx_guid = ?; DELETE FROM dba.erx_medication WHERE erx_guid = ?;"
                    + " DELETE FROM dba.rx_written WHERE patient_id = 9311; DELETE FROM dba.endochartmedicationhx WHERE patient_id = 9311; DELETE FROM dba.master WHERE patient_id = 9311",
                    written.ePrescribeId.ToString(), history.ePrescribeId.ToString());
            }
        }
    }
}
