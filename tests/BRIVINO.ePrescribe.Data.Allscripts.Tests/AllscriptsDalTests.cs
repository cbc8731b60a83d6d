using System;
using BRIVINO.ePrescribe.Data.Allscripts;
using BRIVINO.ePrescribe.Data.Common;
using Xunit;

namespace BRIVINO.ePrescribe.Data.Allscripts.Tests
{
    // An operating mode other than Test or Live has no service endpoint: the calls report a local failure.
    public class AllscriptsDalTests
    {
        [Fact]
        public void AddSite_WithoutAnEndpointReportsALocalFailure()
        {
            SiteRegistrationResponse response = new AllscriptsData().RegistrationData.SiteData
                .AddSite(new Site { SiteName = "Main Street Clinic" }, ProductType.Specialty, OperatingMode.Unknown);
            Assert.False(response.Success);
            Assert.True(response.LocalException);
        }

        [Fact]
        public void SavePatient_WithoutAnEndpointReportsALocalFailure()
        {
            var patient = new Patient { FirstName = "Ann", LastName = "Lee", MRN = "1001", Zip = "62701" };
            SavePatientResponse response = new AllscriptsData().PatientData
                .SavePatient(patient, new Site { LicenseId = Guid.NewGuid() }, ProductType.Specialty, OperatingMode.Unknown);
            Assert.False(response.Success);
            Assert.True(response.LocalException);
            Assert.Equal(Guid.Empty, patient.PatientGuid);
        }
    }
}
