using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using Automator.Connector;
using Automator.ThreeShapeConnector;
using Automator.Utility;
using Xunit;

// Talks to the Dental Desktop stand-in (stubs/ThreeShapeUnite/dental_desktop.py) on this machine, whose certificate the
// machine trusts (stubs/ThreeShapeUnite/trust-certificate.sh, run by the setup).
public class ConnectorTests : IDisposable
{
	static readonly string Ini = Path.Combine(IniSettingsUtility.UserAppDataPath, "3Shape Connector.ini");
	readonly string _saved = File.Exists(Ini) ? File.ReadAllText(Ini) : null;
	readonly string _data = Path.Combine(Path.GetTempPath(), "threeshape-test-" + Guid.NewGuid().ToString("N"));
	readonly Process _server;
	readonly IConnector _connector;

	public ConnectorTests()
	{
		Directory.CreateDirectory(Path.Combine(_data, "42", "case-1"));
		using (var bitmap = new Bitmap(8, 6)) bitmap.Save(Path.Combine(_data, "42", "case-1", "bw.png"));
		string script = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Connector).Assembly.Location), "..", "stubs", "ThreeShapeUnite", "dental_desktop.py"));
		var start = new ProcessStartInfo("python3", $"\"{script}\"") { UseShellExecute = false };
		start.EnvironmentVariables["THREESHAPE_DATA"] = _data;
		_server = Process.Start(start);
		ConnectorSettings.ServerHostname = "localhost";
		ConnectorSettings.Username = IniSettingsUtility.ProtectString("dr", DataProtectionScope.LocalMachine);
		ConnectorSettings.Password = IniSettingsUtility.ProtectString("pw", DataProtectionScope.LocalMachine);
		_connector = new Connector();
		// Wait until the stand-in listens.
		SpinWait.SpinUntil(() => { try { using (new System.Net.Sockets.TcpClient("127.0.0.1", 5484)) return true; } catch { Thread.Sleep(200); return false; } }, 30000);
	}

	public void Dispose()
	{
		_server.Kill();
		if (_saved == null) File.Delete(Ini); else File.WriteAllText(Ini, _saved);
		Directory.Delete(_data, true);
	}

	[Fact]
	public void CasesAndTheirImagesComeBackAsMetadataPreviewsAndDiagnostics()
	{
		_connector.SelectPatient(new Patient { Guid = "42" });
		var metadata = new System.Collections.Concurrent.ConcurrentQueue<AssetMetadata>(); var images = new System.Collections.Concurrent.ConcurrentQueue<Bitmap>();
		_connector.MetadataReady += (s, m) => metadata.Enqueue(m);
		_connector.PreviewReady += (s, p) => images.Enqueue(p.PreviewImage);
		_connector.DiagnosticReady += (s, d) => images.Enqueue(d.DiagnosticImage);
		_connector.RequestMetadata();
		Assert.True(SpinWait.SpinUntil(() => metadata.Count == 2, 30000));
		Assert.Equal(AssetCategory.ThreeDeeModel, metadata.Single(m => m.Guid == "case-1").Categories.Single());
		Assert.True(metadata.Single(m => m.Guid == "bw.png").IsDiagnosticAvailable);
		_connector.RequestDiagnostics(new[] { "bw.png" }, false);
		Assert.True(SpinWait.SpinUntil(() => images.Count == 1, 30000));
		Assert.Equal(new Size(8, 6), images.First().Size);
	}

	[Fact]
	public void AcquisitionCreatesTheUnknownPatientThenACase()
	{
		var patient = new Patient { Guid = "43", FirstName = "Bob", LastName = "Lee" };
		_connector.RequestAcquisition(new AcquisitionRequest { Category = AssetCategory.ThreeDeeModel }, patient);
		Assert.StartsWith("Bob Lee", File.ReadAllText(Path.Combine(_data, "43", "patient.txt")));
		Assert.Single(Directory.GetDirectories(Path.Combine(_data, "43")));
	}

	[Fact]
	public void WrongCredentialsAreRefused()
	{
		ConnectorSettings.Username = IniSettingsUtility.ProtectString("", DataProtectionScope.LocalMachine);
		IConnector connector = new Connector();
		var errors = new List<Exception>();
		connector.MetadataError += (s, e) => { lock (errors) errors.Add(e); };
		connector.SelectPatient(new Patient { Guid = "42" });
		connector.RequestMetadata();
		Assert.True(SpinWait.SpinUntil(() => errors.Count == 1, 30000));
		Assert.Contains("401", errors[0].InnerException.Message);
	}
}
