using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using iCATClient;
using Xunit;

// Needs the Rallato32 stand-in (stubs/native), which answers the profile read from the settings: PATH is
// not set, so the RallatoInfo files are read from the working folder.
public class ExchangeTests
{
    [Fact]
    public void SendAddsPatientRemovesReturnedOneAndSavesFolders()
    {
        var dir = Path.Combine(Path.GetTempPath(), "icat" + Guid.NewGuid().ToString("N"));
        string exch = Path.Combine(dir, "exch"), ret = Path.Combine(dir, "ret");
        Directory.CreateDirectory(exch);
        Directory.CreateDirectory(ret);
        File.WriteAllText(Path.Combine(dir, @"RallatoInfo\RallatoPatInfo.xml"),
            "<Patient>\r\n<PatID>1234</PatID>\r\n<LastName>Smith</LastName>\r\n<BirthDate>3/4/2001</BirthDate>\r\n</Patient>\r\n");
        File.WriteAllText(Path.Combine(dir, @"RallatoInfo\ExchangePaths.ini"),
            "[icat]\r\niCATExchangeDir=" + exch + "\r\niCATReturnDir=" + ret + "\r\n");
        var pmPath = exch + @"\pm.xml"; // joined as the code joins it
        File.WriteAllText(pmPath,
            "<?xml version=\"1.0\"?>\r\n<Patients>\r\n<Patient>\r\n<ID>5678</ID>\r\n</Patient>\r\n</Patients>");
        // The ID is read after the last backslash, as in a Windows path.
        File.WriteAllText(Path.Combine(ret, @"scans\5678_scan.xml"), "");
        var cwd = Environment.CurrentDirectory;
        Environment.CurrentDirectory = dir;
        try
        {
            var dlg = new iCATDlg();
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            Assert.True(((Button)typeof(iCATDlg).GetField("SendBtn", flags).GetValue(dlg)).Enabled);
            typeof(iCATDlg).GetMethod("SendBtn_Click", flags).Invoke(dlg, new object[] { null, EventArgs.Empty });
        }
        finally { Environment.CurrentDirectory = cwd; }

        var pm = File.ReadAllText(pmPath);
        Assert.Contains("<ID>1234</ID>\r\n<LastName>Smith</LastName>\r\n<BirthDate>2001/03/04</BirthDate>", pm);
        Assert.DoesNotContain("5678", pm);
        Assert.Contains("<ReturnPath>" + ret + "</ReturnPath>", pm);
        Assert.Empty(Directory.GetFiles(ret));
        Assert.Contains("iCATReturnDir=" + ret, File.ReadAllText(Path.Combine(dir, @"RallatoInfo\ExchangePaths.ini")));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void PatientFileWithABlankLineIsStillRead()
    {
        var dir = Path.Combine(Path.GetTempPath(), "icat" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, @"RallatoInfo\RallatoPatInfo.xml"),
            "<?xml version=\"1.0\"?>\r\n\r\n<Patient>\r\n<PatID>1234</PatID>\r\n<LastName>Smith</LastName>\r\n</Patient>\r\n");
        var cwd = Environment.CurrentDirectory;
        Environment.CurrentDirectory = dir;
        try
        {
            var id = new StringBuilder(50);
            iCATLite.LoadICATDataPatID(ref id);
            Assert.Equal("1234", id.ToString());
            var info = (TextBox)typeof(iCATDlg).GetField("PatientInfoLv", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(new iCATDlg());
            Assert.Equal("Smith, ", info.Text);
        }
        finally { Environment.CurrentDirectory = cwd; }
        Directory.Delete(dir, true);
    }

    [Fact]
    public void SendKeepsTheQueuedPatientsWhenTheReturnFolderIsMissing()
    {
        var dir = Path.Combine(Path.GetTempPath(), "icat" + Guid.NewGuid().ToString("N"));
        string exch = Path.Combine(dir, "exch"), ret = Path.Combine(dir, "ret");
        Directory.CreateDirectory(exch);
        File.WriteAllText(Path.Combine(dir, @"RallatoInfo\RallatoPatInfo.xml"), "<Patient>\r\n<PatID>1234</PatID>\r\n</Patient>\r\n");
        File.WriteAllText(Path.Combine(dir, @"RallatoInfo\ExchangePaths.ini"), "[icat]\r\niCATExchangeDir=" + exch + "\r\niCATReturnDir=" + ret + "\r\n");
        var pmPath = exch + @"\pm.xml";
        File.WriteAllText(pmPath, "<?xml version=\"1.0\"?>\r\n<Patients>\r\n<Patient>\r\n<ID>5678</ID>\r\n</Patient>\r\n</Patients>");
        var cwd = Environment.CurrentDirectory;
        Environment.CurrentDirectory = dir;
        try
        {
            var dlg = new iCATDlg();
            // The scan of the missing return folder still fails, but only after pm.xml is written back.
            Assert.ThrowsAny<Exception>(() => typeof(iCATDlg).GetMethod("SendBtn_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty }));
        }
        finally { Environment.CurrentDirectory = cwd; }

        var pm = File.ReadAllText(pmPath);
        Assert.Contains("<ID>5678</ID>", pm);
        Assert.Contains("<ID>1234</ID>", pm);
        Directory.Delete(dir, true);
    }
}
