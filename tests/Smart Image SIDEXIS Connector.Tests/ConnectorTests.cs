using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Automator.Connector;
using Automator.SIDEXISConnector;
using Automator.Utility;
using Xunit;

public class ConnectorTests : IDisposable
{
	readonly IConnector _connector = new Connector();
	readonly Patient _patient = new Patient { Guid = "P-8", FirstName = "Ann", LastName = "Lee", DateOfBirth = new DateTime(1980, 5, 1) };
	readonly string _dir = Path.Combine(Path.GetTempPath(), "slida-" + Guid.NewGuid().ToString("N"));
	readonly string _mailboxPath = ConnectorSettings.MailboxPath, _sidexisPath = ConnectorSettings.SidexisPath;
	readonly int _pollInterval = ConnectorSettings.SmartImageMailboxPollInterval;

	public ConnectorTests()
	{
		// Sidexis4.exe stand-in: records that it was started.
		Directory.CreateDirectory(_dir);
		File.WriteAllText(Path.Combine(_dir, "Sidexis4.exe"), "#!/bin/sh\ntouch '" + Path.Combine(_dir, "started") + "'\n");
		Process.Start("chmod", "+x '" + Path.Combine(_dir, "Sidexis4.exe") + "'").WaitForExit();
		ConnectorSettings.MailboxPath = ConnectorSettings.SidexisPath = _dir;
		ConnectorSettings.SmartImageMailboxPollInterval = 200;
	}

	public void Dispose()
	{
		_connector.ClearPatient();
		ConnectorSettings.MailboxPath = _mailboxPath;
		ConnectorSettings.SidexisPath = _sidexisPath;
		ConnectorSettings.SmartImageMailboxPollInterval = _pollInterval;
		Directory.Delete(_dir, true);
	}

	string[] Commands() => Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(_dir, "siomin.sdx")))
		.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Substring(2)).ToArray();

	[Fact]
	public void IntegrationSendsThePatientAndOpensSidexis()
	{
		_connector.RequestIntegration(_patient);
		string[] commands = Commands();
		Assert.StartsWith("N\0Lee\0Ann\0" + _patient.DateOfBirth.ToString("dd.MM.yyyy") + "\0P-8\0", commands[0]);
		Assert.StartsWith("A\0Lee\0Ann\0", commands[1]);
		Assert.EndsWith("\\SIDEXIS\00\0", commands[1]);
		for (int i = 0; i < 50 && !File.Exists(Path.Combine(_dir, "started")); i++) Thread.Sleep(100);
		Assert.True(File.Exists(Path.Combine(_dir, "started")));
	}

	[Fact]
	public void AcquisitionOrderIsReportedWhenSidexisPostsItsImages()
	{
		var request = new AcquisitionRequest { Guid = "REQ-1", Category = AssetCategory.IntraoralXray, ToothNumbers = new[] { 5 }, AcquisitionPreset = "Bitewing" };
		Assert.Throws<Exception>(() => _connector.RequestAcquisition(new AcquisitionRequest { Category = AssetCategory.ThreeDeeModel }, _patient));
		_connector.RequestAcquisition(request, _patient);
		string[] order = Commands().Single(c => c.StartsWith("X\0")).Split('\0');
		Assert.Equal("05XI", order[8]);

		// The produced-image notice Sidexis writes for that order: two images.
		string box = Path.Combine(IniSettingsUtility.CommonAppDataPath, ConnectorSettings.SmartImageMailboxFile);
		Directory.CreateDirectory(Path.GetDirectoryName(box));
		using (var stream = new FileStream(box, FileMode.Create))
			foreach (string image in new[] { "11", "12" })
			{
				byte[] record = Encoding.ASCII.GetBytes(string.Join("\0", "T", order[1], "Lee", "Ann", "01.05.1980", "P-8", image, "F", "", "XI", "02.03.2024", "10:11:12", "", "", "", "", "", "", "", "") + "\0");
				stream.Write(BitConverter.GetBytes((ushort)(record.Length + 2)), 0, 2);
				stream.Write(record, 0, record.Length);
			}
		AcquisitionMetadata occurred = null;
		_connector.AcquisitionOccurred += (s, m) => occurred = m;
		_connector.SelectPatient(_patient);
		for (int i = 0; i < 50 && occurred == null; i++) Thread.Sleep(100);
		Assert.Equal("REQ-1", occurred.AcquisitionGuid);
		Assert.Equal(new[] { "11", "12" }, occurred.AssetGuids);
	}

	[Fact]
	public void ImageListGoesThroughSidexisLinkToItsServer()
	{
		// bin/SidexisLink/SidexisLink.exe starts its server, which takes the command and stops at its
		// Sidexis options-manager check (no COM under Mono): 412, after which the server ends itself.
		Exception error = null;
		var done = new ManualResetEventSlim();
		_connector.MetadataError += (s, e) => error = e;
		_connector.MetadataComplete += (s, e) => done.Set();
		_connector.SelectPatient(_patient);
		_connector.RequestMetadata();
		Assert.True(done.Wait(30000));
		Assert.Contains("Code: 412", error.Message);
		Assert.True(SpinWait.SpinUntil(() => !Directory.GetDirectories("/proc").Any(d =>
		{
			try { return File.ReadAllText(Path.Combine(d, "cmdline")).Contains("/proxycall"); } catch (Exception) { return false; }
		}), 20000));
	}
}
