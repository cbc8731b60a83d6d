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
    }
}
