using System;
using System.Data.Odbc;
using System.IO;
using BRIVINO.ePrescribe.Data.Common;
using Xunit;

namespace BRIVINO.ePrescribe.Data.Tests
{
    // 180's download when the ePrescribe session closes (PrescribePresenter.DownloadMedications and SaveMedications, WPF),
    // through its parts that run here: 103's PrescribeData, the partner service client (267) and 005's local save.
    public class DownloadTests
    {
        [Fact]
        public void ClosingTheSession_DownloadsTheNewMedicationsAndSavesThemLocally()
        {
            string records = Path.GetTempFileName();
            File.WriteAllText(records, "<records><patient mrn='4343'><medication name='Ibuprofen' strength='600' strengthUnit='mg' form='Tablet'"
                + " route='Oral' sig='1 tablet every 6 hours' quantity='20.0000' quantityUnit='Tablet' days='5' refills='1' status='New' transmission='S'"
                + " prescribed='2026-12-01T10:00:00Z' prescriber='tlane' pharmacy='Elm Pharmacy'/>"
                + "<allergy name='Penicillin' class='Penicillins' classId='1200' type='Drug Allergy' reaction='Hives' status='Active' start='2020-05-01T00:00:00Z' user='tlane'/>"
                + "<problem description='Dental caries' icd10='K02.9' status='Active' onset='2026-11-20T00:00:00Z'/></patient></records>");
            var service = new ePrescribePartnerService.PartnerService("http://127.0.0.1:8731/", records);
            try
            {
                var data = new PrescribeData(new CommandLineParameters(new[] { "-DX", "-PR" }));
                var site = new Site { SiteName = "Main Street Clinic" };
                Assert.True(data.AllscriptsData.RegistrationData.SiteData.AddSite(site, ProductType.Pelnero, OperatingMode.Test).Success);
                var user = new User { eRxUserName = "tlane", LicenseId = site.LicenseId };
                Assert.True(data.AllscriptsData.RegistrationData.UserData.AddUser(user, ProductType.Pelnero, OperatingMode.Test).Success);
                using (var db = new OdbcConnection("DSN=c-treeACE ODBC Driver"))
                {
                    db.Open();
                    foreach (var sql in new[] { "DELETE FROM admin.erxuser WHERE urscid = 'TLN'", "DELETE FROM admin.rsc WHERE rscid = 'TLN'",
                        "INSERT INTO admin.rsc (rscid, rsctype, inactive, lastname, firstname) VALUES ('TLN', 1, 0, 'Lane', 'Tom')",
                        "INSERT INTO admin.erxscripts (allscriptsid, allowedusers, islicenseactive) SELECT 78, 5, true WHERE NOT EXISTS (SELECT 1 FROM admin.erxscripts WHERE allscriptsid > 0)" })
                        new OdbcCommand(sql, db).ExecuteNonQuery();
                    var insert = new OdbcCommand("INSERT INTO admin.erxuser (urscid, userguid, username, adminrights, typeid, enabled, primaryflag, confirmed) VALUES ('TLN', ?, 'tlane', false, 1, true, false, true)", db);
                    insert.Parameters.Add(new OdbcParameter("userguid", user.eRxUserGuid.ToString()));
                    insert.ExecuteNonQuery();
                }
                var patient = new Patient { FirstName = "Ann", LastName = "Lee", MRN = "4343", Zip = "62701", LocalPatientId1 = "4343" };
                Assert.True(data.AllscriptsData.PatientData.SavePatient(patient, site, ProductType.Pelnero, OperatingMode.Test).Success);

                LocalCCR ccr = data.AllscriptsData.PatientData.GetCcr(patient, site, data.CommandLine.Product, DateTime.SpecifyKind(patient.LastDownload, DateTimeKind.Utc), OperatingMode.Test);
                Medication medication = Assert.Single(ccr.Medications);
                Assert.Equal("Dental caries", Assert.Single(ccr.Problems).Description);
                Assert.Equal("Elm Pharmacy", medication.PharmacyName);
                Assert.Equal(user.eRxUserGuid, Assert.Single(ccr.Allergies).CreatedUserGuid);
                medication.LocalPatientId1 = patient.LocalPatientId1;
                medication.LocalProviderId1 = data.LocalData.UserData.Get(medication.PrescribedUserGuid).LocalProviderId1;
                Assert.True(data.LocalData.MedicationData.Save(medication));
                using (var db = new OdbcConnection("DSN=c-treeACE ODBC Driver"))
                {
                    db.Open();
                    var saved = new OdbcCommand("SELECT medname || '/' || provid1 || '/' || quantity FROM admin.erxmedicine WHERE medguid = ?", db);
                    saved.Parameters.Add(new OdbcParameter("medguid", medication.ePrescribeId.ToString()));
                    Assert.Equal("Ibuprofen 600 mg/TLN/20", saved.ExecuteScalar());
                }

                patient.LastDownload = DateTime.UtcNow;
                Assert.True(data.LocalData.PatientData.Save(patient));

                // The next session asks only for what changed since this download.
                Assert.Empty(data.AllscriptsData.PatientData.GetCcr(patient, site, data.CommandLine.Product, DateTime.SpecifyKind(patient.LastDownload, DateTimeKind.Utc), OperatingMode.Test).Medications);
            }
            finally { service.Stop(); File.Delete(records); }
        }
    }
}
