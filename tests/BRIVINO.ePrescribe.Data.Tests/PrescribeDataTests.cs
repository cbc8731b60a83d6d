using System;
using System.Data.Odbc;
using BRIVINO.ePrescribe.Data.Allscripts;
using BRIVINO.ePrescribe.Data.Common;
using BRIVINO.ePrescribe.Data.Pelnero;
using Xunit;

namespace BRIVINO.ePrescribe.Data.Tests
{
    // Pelnero reads the PostgreSQL stand-in (db/setup.sh); the Allscripts services are the loopback stand-in.
    public class PrescribeDataTests
    {
        [Fact]
        public void Pelnero_PicksAndConnectsItsBackEndAndPartnerId()
        {
            var data = new PrescribeData(new CommandLineParameters(new[] { "-DX", "-PR" }));
            Assert.IsType<PelneroDAL>(data.LocalData);
            Assert.Equal(new Guid("00000000-0000-0000-0000-000000000002"), data.PartnerId);
            data.CommandLine.Product = ProductType.Ampere;
            Assert.Equal(Guid.Empty, data.PartnerId);
        }

        [Fact]
        public void SignOnUploads_RegisterSiteThenPatientAndFetchItsRecord()
        {
            var service = new ePrescribePartnerService.PartnerService("http://127.0.0.1:8731/");
            try
            {
                AllscriptsData remote = new AllscriptsData();
                var site = new Site { SiteName = "Main Street Clinic" };
                var unknown = new Site { SiteName = "Elm Clinic", LicenseId = Guid.NewGuid() };
                Assert.False(remote.RegistrationData.SiteData.UpdateSite(unknown, ProductType.Pelnero, OperatingMode.Test).Success);
                Assert.True(remote.RegistrationData.SiteData.AddSite(site, ProductType.Pelnero, OperatingMode.Test).Success);
                Assert.True(remote.RegistrationData.SiteData.UpdateSite(site, ProductType.Pelnero, OperatingMode.Test).Success);

                var patient = new Patient { FirstName = "Ann", LastName = "Lee", MRN = "1001", Zip = "62701" };
                Assert.True(remote.PatientData.SavePatient(patient, site, ProductType.Pelnero, OperatingMode.Test).Success);
                Assert.NotEqual(Guid.Empty, patient.PatientGuid);
                LocalCCR ccr = remote.PatientData.GetCcr(patient, site, ProductType.Pelnero, DateTime.MinValue, OperatingMode.Test);
                Assert.NotNull(ccr);
                Assert.Empty(ccr.Medications);
            }
            finally { service.Stop(); }
        }
    }
}
