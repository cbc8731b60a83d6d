using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Automator;
using Automator.Connector;
using Automator.Dialogs;
using Automator.Pelnero;
using BitFactory.Logging;
using Xunit;

public class AutomatorTests
{
    static readonly CompositeLogger Logger = new CompositeLogger();

    // Job: load licensed imaging connectors. The sample connector in bin is allowed but unsigned,
    // so the Authenticode check turns it (and every other unsigned connector) away.
    [Fact]
    public void UnsignedConnectorsAreRefused()
    {
        Directory.CreateDirectory(AutomatorSettings.AutomatorPath);
        bool allow = AutomatorSettings.AllowSampleConnector;
        try
        {
            AutomatorSettings.AllowSampleConnector = true;
            var manager = new ConnectorManager(Logger);
            manager.LoadConnectors(new[] { "any" }, new[] { "" });
            Assert.Empty(manager.Connectors);
            Assert.False(manager.AreConnectorsLoaded);
        }
        finally
        {
            AutomatorSettings.AllowSampleConnector = allow;
        }
    }

    // Job: acquire images for the chart's patient: the broker's patient message becomes the
    // connector's patient, with the bridge id and middle-name merge applied.
    [Fact]
    public void ChartPatientBecomesConnectorPatient()
    {
        var helper = new PelneroHelper(Logger);
        Automator.Pelnero.Patient patient = helper.XmlToPatient(
            "<Patient><Patguid>g-1</Patguid><PatId>42</PatId><FirstName>Ann</FirstName><LastName>Lee</LastName><MiddleInitial>B</MiddleInitial><Gender>F</Gender><Birthdate>2000-06-15</Birthdate></Patient>");
        string guid = System.Guid.NewGuid().ToString();
        AutomatorSettings.WriteBridgeId(guid, "PatId");
        AutomatorSettings.WriteMiddleMerge(guid, true);
        Automator.Connector.Patient result = patient.ToConnectorPatient(guid, Logger);
        Automator.Utility.Kernel32.WritePrivateProfileString(guid, null, null, Path.Combine(AutomatorSettings.AutomatorPath, AutomatorSettings.IniFilename));
        Assert.Equal("42", result.Guid);
        Assert.Equal("Ann B", result.FirstName);
        Assert.Equal(Automator.Connector.Patient.Genders.Female, result.Gender);
        // The harmless mistake: a message without a patient guid is refused.
        Assert.Throws<System.FormatException>(() => helper.XmlToPatient("<Patient><PatId>42</PatId></Patient>"));
    }

    // Job: edit acquisition presets: every save over a preset backs it up, also when its name
    // holds a dot, so the second backup does not collide with the first.
    [Fact]
    public void PresetWithADotInItsNameIsBackedUpOnEverySave()
    {
        string name = "Preset" + System.Guid.NewGuid().ToString("N") + " v1.2";
        string preset = Path.Combine(Path.GetTempPath(), name + ".json");
        string backupDir = Path.Combine(AutomatorSettings.AcquisitionPresetsPath, "Backup");
        File.WriteAllText(preset, "{}");
        try
        {
            Assert.True(AcquisitionPreset.BackupUserPreset(Logger, preset));
            Assert.True(AcquisitionPreset.BackupUserPreset(Logger, preset));
            Assert.True(File.Exists(Path.Combine(backupDir, name + ".bak2")));
        }
        finally
        {
            File.Delete(preset);
            foreach (string file in Directory.GetFiles(backupDir, name.Substring(0, 38) + "*"))
                File.Delete(file);
        }
    }

    // Job: show images for teeth: the chart's dentition and odontogram messages, as 243 sends them.
    [Fact]
    public void ChartToothMessagesAreRead()
    {
        var helper = new PelneroHelper(Logger);
        DentitionState?[] states = helper.XmlToDentitionState("<Dentition><Pos>Position4</Pos><State>Primary</State><Pos>5</Pos><State>Permanent</State></Dentition>");
        Assert.Equal(DentitionState.Primary, states[3]);
        Assert.Equal(DentitionState.Permanent, states[4]);
        Assert.Equal(30, states.Count(s => s == null));
        OdontogramClick click = helper.XmlToOdontogramClick("<Odontogram><Tooth>4</Tooth><GylphKey>XRay</GylphKey></Odontogram>");
        Assert.Equal(4, click.Tooth);
        Assert.Equal("XRay", click.GlyphKey);
    }

    // Job: install the downloaded update. An installer that is not properly signed is not started
    // (the download's completion as the web client reports it; needs a display).
    [Fact]
    public void UnsignedInstallerIsNotStarted()
    {
        string marker = Path.Combine(Path.GetTempPath(), "installer-ran-" + System.Guid.NewGuid().ToString("N"));
        using (var dialog = new AutoUpdateDialog(Logger, "http://127.0.0.1"))
        using (var timer = new System.Windows.Forms.Timer { Interval = 300 })
        {
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            string installer = (string)typeof(AutoUpdateDialog).GetProperty("InstallerPath", flags).GetValue(dialog);
            Directory.CreateDirectory(Path.GetDirectoryName(installer));
            File.WriteAllText(installer, "#!/bin/sh\ntouch '" + marker + "'\n");
            Process.Start("chmod", "+x \"" + installer + "\"").WaitForExit();
            // The refusal is shown in a message box, which the timer closes.
            timer.Tick += (s, e) => { foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) form.Close(); };
            timer.Start();
            try
            {
                typeof(AutoUpdateDialog).GetMethod("_webClient_DownloadFileCompleted", flags).Invoke(dialog, new object[] { null, new AsyncCompletedEventArgs(null, false, null) });
                Thread.Sleep(1000);
                Assert.False(File.Exists(marker));
            }
            finally
            {
                File.Delete(installer);
                File.Delete(marker);
            }
        }
    }
}
