using System.Linq;
using System;
using System.Data.Odbc;
using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.Data.Pelnero;
using Xunit;

namespace BRIVINO.ePrescribe.Data.Pelnero.Tests
{
    // Runs on the PostgreSQL stand-in (db/setup.sh); the connection string comes from the ValtaNix.dll stand-in.
    public class PelneroDalTests
    {
        static LocalData Connected()
        {
            using (var db = new OdbcConnection("DSN=c-treeACE ODBC Driver"))
            {
                db.Open();
                foreach (var sql in new[] {
                    "DELETE FROM admin.erxallscriptsbasetable", "DELETE FROM admin.patient WHERE patid = 4242", "DELETE FROM admin.erxpatient WHERE patid = 4242",
                    "DELETE FROM admin.erxmedicine WHERE patid = '4242'",
                    "DELETE FROM admin.rsc WHERE rscid = 'TDR'", "DELETE FROM admin.erxuser",
                    "INSERT INTO admin.erxallscriptsbasetable (erxallscriptsid, allowedusers, islicenseactive) VALUES (77, 5, true)",
                    "INSERT INTO admin.patient (patid, lastname, firstname, birthdate, gender) VALUES (4242, 'Doe', 'John', '1980-02-03', 1)",
                    "INSERT INTO admin.rsc (rscid, rsctype, inactive, lastname, firstname) VALUES ('TDR', 1, 0, 'Smith', 'Anna')",
                    "INSERT INTO admin.erxuser (urscid, userguid, username, adminrights, typeid, enabled, primaryflag, confirmed) VALUES ('TDR', 'aaaaaaaa-bbbb-cccc-dddd-eeeeeeeeeeee', 'asmith', true, 1, true, true, true)" })
                    new OdbcCommand(sql, db).ExecuteNonQuery();
            }
            LocalData dal = new PelneroDAL();
            Assert.True(dal.Connect(new CommandLineParameters(new[] { "-DX", "-PR" })));
            return dal;
        }

        [Fact]
        public void Licence_IsReadAndWrittenBack()
        {
            var dal = Connected();
            var licence = dal.LicenseData.Get();
            Assert.Equal(5, licence.AllowedProviders);
            Assert.Equal("77", licence.AgreementUserId1);
            Assert.Equal(1, licence.InUseProviders);
            licence.AllowedProviders = 9;
            Assert.True(dal.LicenseData.Save(licence));
            Assert.Equal(9, dal.LicenseData.Get().AllowedProviders);
            licence.AgreementUserId1 = "0";
            Assert.False(dal.LicenseData.Save(licence));
            dal.Disconnect();
        }

        [Fact]
        public void PatientMedicationAndUser_AreSavedWithTheirUploadTime()
        {
            var dal = Connected();
            var patient = new Patient { LocalPatientId1 = "4242", PatientGuid = Guid.NewGuid() };
            Assert.True(dal.PatientData.Save(patient));
            patient.PatientGuid = Guid.NewGuid();
            Assert.True(dal.PatientData.Save(patient));
            Patient saved = dal.PatientData.Get("4242", null, null, null);
            Assert.Equal(patient.PatientGuid, saved.PatientGuid);
            Assert.True((DateTime.Now - saved.LastUpload).TotalMinutes < 1);

            var medication = new Medication { ePrescribeId = Guid.NewGuid(), LocalPatientId1 = "4242", LocalProviderId1 = "TDR", MedicationName = "Amoxicillin",
                PrescriptionDate = DateTime.Today, ExpirationDate = DateTime.Today.AddYears(1), Quantity = "20", DaysOfSupply = 10 };
            Assert.True(dal.MedicationData.Save(medication));
            medication.Quantity = "30";
            Assert.True(dal.MedicationData.Save(medication));
            using (var db = new OdbcConnection("DSN=c-treeACE ODBC Driver"))
            {
                db.Open();
                Assert.Equal("30 true", new OdbcCommand("SELECT quantity || ' ' || (lastupload IS NOT NULL) FROM admin.erxmedicine WHERE patid = '4242'", db).ExecuteScalar());
            }

            User user = dal.UserData.Get("TDR", null);
            user.AdminRights = false;
            Assert.True(dal.UserData.Save(user));
            Assert.False(dal.UserData.Get("TDR", null).AdminRights);
            dal.Disconnect();
        }

        [Fact]
        public void FailedMedicationSaveWithoutProvider_ReturnsFalse()
        {
            var dal = Connected();
            var medication = new Medication { ePrescribeId = Guid.NewGuid(), LocalPatientId1 = "4242", MedicationName = "Amoxicillin",
                PrescriptionDate = DateTime.Today, ExpirationDate = DateTime.Today.AddYears(1), Quantity = "" };
            Assert.False(dal.MedicationData.Save(medication));
            dal.Disconnect();
        }

        [Fact]
        public void EnabledSite_IsListedAndReadAsEnabled()
        {
            var dal = Connected();
            using (var db = new OdbcConnection("DSN=c-treeACE ODBC Driver"))
            {
                db.Open();
                new OdbcCommand("UPDATE admin.erxallscriptsbasetable SET issiteenabled = 1", db).ExecuteNonQuery();
                new OdbcCommand("UPDATE admin.rsc SET practicename = 'Site Test Dental', city = 'Salem', state = 'OR' WHERE rscid = '-PR-'", db).ExecuteNonQuery();
                try
                {
                    Assert.True(dal.SiteData.GetList().First(s => s.SiteName == "Site Test Dental").Enabled);
                }
                finally
                {
                    new OdbcCommand("UPDATE admin.rsc SET title = NULL, practicename = '', street1 = '', street2 = '', city = '', state = '', zipcode = '', phone = '', id1 = '', statementinfo = 0 WHERE rscid = '-PR-'", db).ExecuteNonQuery();
                }
            }
            dal.Disconnect();
        }

        [Fact]
        public void PatientProviderAndUser_AreReadFromThePracticeTables()
        {
            var dal = Connected();
            Assert.Equal("John", dal.PatientData.Get("4242", null, null, null).FirstName);
            Assert.Null(dal.PatientData.Get("4243", null, null, null));
            Assert.Contains(dal.ProviderData.GetList(), p => p.LastName == "Smith");
            Assert.Equal("asmith", dal.UserData.Get("TDR", null).eRxUserName);
            dal.Disconnect();
        }
    }
}
