using System.Collections.Generic;
using DrataLin;
using Xunit;

// Reads the stand-in BRATAVEX install (stubs/BRATAVEX/setup.sh) that the App Paths entry names.
public class ReadApiTests
{
    [Fact]
    public void PatientsAreFoundByNamePrefixAndTheirImagesByTooth()
    {
        var patient = Assert.Single(BRATAVEXReadAPI.BRATAVEX_SearchPatientByName("Le", ""));
        Assert.Equal("1001", patient.BridgeId);
        var image = Assert.Single(BRATAVEXReadAPI.BRATAVEX_GetImagesWithTeeth(patient.PatientId, new List<int> { 3 }));
        Assert.Equal(new[] { 1, 240, 60 }, new[] { image.ImageId, image.ImageDimX, image.ImageThumbDimX });
        // An image tagged with a single tooth (no commas) is found by it too.
        Assert.Equal(2, Assert.Single(BRATAVEXReadAPI.BRATAVEX_GetImagesWithTeeth(patient.PatientId, new List<int> { 30 })).ImageId);
    }

    [Fact]
    public void ANewPatientIsNumberedByTheDatabaseAndItsBridgeIdTakenOnce()
    {
        string bridgeId = System.Guid.NewGuid().ToString("N").Substring(0, 12);
        int id = BRATAVEXReadAPI.BRATAVEX_CreatePatient(bridgeId, "Zoe", "Zed", null, "1990-04-05");
        Assert.True(id > 1, "created patient id " + id);
        Assert.Equal(id, Assert.Single(BRATAVEXReadAPI.BRATAVEX_SearchPatientByName("Zed", "Zoe"), p => p.BridgeId == bridgeId).PatientId);
        Assert.Equal(-1, BRATAVEXReadAPI.BRATAVEX_CreatePatient(bridgeId, "Zoe", "Zed"));
    }
}
