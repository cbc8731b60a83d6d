using System.Collections.Generic;
using System.Linq;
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

    [Fact]
    public void AnExamListsAnImageThatHasNoPlaceholder()
    {
        BRATAVEXReadAPI.BRATAVEX_GetExamList(1);
        var images = typeof(BRATAVEXReadAPI).Assembly.GetType("DrataLin.DataAccess.Tables.ClioImages");
        int id = (int)images.GetMethod("AddClioImage").Invoke(null, new object[] { 1, 2, "Import", null, 8, null, 0, false, 1.0, 0, 1.0, 0, 1.0, 0, 0 });
        try
        {
            var listed = ((System.Collections.IEnumerable)images.GetMethod("GetImagesForExamListView").Invoke(null, new object[] { 2 })).Cast<object>();
            object image = Assert.Single(listed, row => (int)row.GetType().GetField("Id").GetValue(row) == id);
            Assert.Null(image.GetType().GetField("PlaceholderIndex").GetValue(image));
        }
        finally
        {
            images.GetMethod("RemoveClioImage").Invoke(null, new object[] { id });
        }
    }
}
