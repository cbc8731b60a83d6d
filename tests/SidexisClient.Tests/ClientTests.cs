using System;
using SidexisClient.Api;
using SidexisClient.Client;
using SidexisTests;
using Xunit;

public class ClientTests
{
    [Fact]
    public void ListsPatientsAndMediaAndReportsServerErrors()
    {
        using (var sidexis = new StandIn(42951))
        {
            var patients = new PatientServiceApiV3(sidexis.ApiUrl);
            Assert.Equal(2, patients.PatientList("1", "0", lastName: "berg", searchMode: "lax").OverallCount);
            Assert.Equal("Bert", patients.PatientList("1", "1", lastName: "berg", searchMode: "lax").Patients[0].FirstName);
            Assert.Equal(3, new MediaServiceApiV3(sidexis.ApiUrl).MediaList(new Guid(StandIn.Patient)).Count);
            var error = Assert.Throws<ApiException>(() => new MediaServiceApiV3(sidexis.ApiUrl).MediaList(Guid.NewGuid()));
            Assert.Equal(404, error.ErrorCode);
        }
        Assert.Equal(0, Assert.Throws<ApiException>(() => new PatientServiceApiV3("http://127.0.0.1:42951/none").PatientList("0", "0")).ErrorCode);
    }
}
