using Previser.Integration;
using System;
using System.IO;
using System.Reflection;
using Xunit;

public class PerioExportTests
{
    [Fact]
    public void ExportFileFillsTheExamFields()
    {
        var type = Type.GetType("PreViserClient.PreViserClientPgm, PreViserClient");
        var pgm = Activator.CreateInstance(type, true);
        string file = Path.GetTempFileName();
        File.WriteAllLines(file, new[] { "<patID>42</patID>", "<Gender>Male</Gender>", "<urDeepestProbingDepth>-3</urDeepestProbingDepth>",
            "<llDeepestProbingDepth>6</llDeepestProbingDepth>", "<urMostPlaque>1</urMostPlaque>", "<laBleedingInThisSextant>2</laBleedingInThisSextant>", "<LastExamDate></LastExamDate>" });
        type.GetMethod("LoadPreViserPerioData").Invoke(pgm, new object[] { file });
        File.Delete(file);
        object Field(string name) => type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pgm);
        Assert.Equal("42", Field("patID"));
        Assert.Equal(Gender.Male, Field("gender"));
        Assert.Equal(0, Field("urDeepestProbingDepth"));
        Assert.Equal(6, Field("llDeepestProbingDepth"));
        Assert.Equal(Plaque.Heavy, Field("urMostPlaque"));
        Assert.Equal(true, Field("laBleedingInThisSextant"));
        Assert.Equal(DateTime.Now.Date, ((DateTime)Field("LastExamDate")).Date);
    }

    [Fact]
    public void LineWithoutTagIsSkipped()
    {
        var type = Type.GetType("PreViserClient.PreViserClientPgm, PreViserClient");
        var pgm = Activator.CreateInstance(type, true);
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "no tag here\n\n<patID>42</patID>\n");
        type.GetMethod("LoadPreViserPerioData").Invoke(pgm, new object[] { file });
        File.Delete(file);
        Assert.Equal("42", type.GetField("patID", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pgm));
    }
}
