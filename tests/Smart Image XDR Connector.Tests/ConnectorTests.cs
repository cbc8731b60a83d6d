using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Automator.Connector;
using Automator.XDRConnector;
using Microsoft.Win32;
using Xunit;

public class ConnectorTests : IDisposable
{
	const string Key = @"HKEY_LOCAL_MACHINE\SOFTWARE\XDR Radiology\XDR";
	readonly string _client = Harness.DataFolder("XDR_CLIENT");
	readonly IConnector _connector;

	public ConnectorTests()
	{
		Registry.SetValue(Key, "Path", _client);
		_connector = new Connector();
		Harness.Png(Path.Combine(_client, "Patients", "R-1", "E1", "pa.png"));
		File.WriteAllText(Path.Combine(_client, "Patients", "R-1", "E1", "pa.txt"), "3,4");
		Harness.Png(Path.Combine(_client, "Patients", "R-1", "E2", "pan.png"), 8, 6);
		_connector.SelectPatient(new Patient { Guid = "R-1", FirstName = "Ann", LastName = "Lee", Gender = Patient.Genders.Female });
	}

	public void Dispose() => Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\XDR Radiology", false);

	[Fact]
	public void MetadataMapsUniversalTeethToFdiAndNeedsAPatient()
	{
		List<AssetMetadata> metadata = Harness.Metadata(_connector, new List<Exception>());
		AssetMetadata pa = metadata.Single(m => m.Guid == "pa");
		Assert.Equal(new[] { 16, 15 }, pa.ToothNumbers);
		Assert.Equal(new[] { AssetCategory.Periapical, AssetCategory.Intraoral }, pa.Categories);
		Assert.Equal(new[] { AssetCategory.FullArch, AssetCategory.Extraoral }, metadata.Single(m => m.Guid == "pan").Categories);
		_connector.ClearPatient();
		var errors = new List<Exception>();
		Assert.Empty(Harness.Metadata(_connector, errors));
		Assert.IsType<NullReferenceException>(Assert.Single(errors));
	}

	[Fact]
	public void MetadataKeepsItsPatientWhenThePatientIsCleared()
	{
		var errors = new List<Exception>();
		List<AssetMetadata> metadata = Harness.Run<AssetMetadata>(_connector, "Metadata", "MetadataComplete", () => { _connector.RequestMetadata(); _connector.ClearPatient(); }, errors);
		Assert.Equal(new[] { "pa", "pan" }, metadata.Select(m => m.Guid).OrderBy(g => g));
		Assert.Empty(errors);
	}

	[Fact]
	public void PreviewsAndDiagnosticsLoadTheImages()
	{
		var errors = new List<Exception>();
		Assert.Equal(640, Harness.Previews(_connector, errors, "pan").Single().PreviewImage.Width);
		Assert.Equal("pa", Harness.Diagnostics(_connector, errors, "pa", "nope").Single().Guid);
		Assert.IsType<FileNotFoundException>(Assert.Single(errors));
	}

	[Fact]
	public void AssetLoadAndCaptureStartXdr()
	{
		Harness.Metadata(_connector, new List<Exception>());
		Assert.ThrowsAny<Exception>(() => _connector.RequestAssetLoad("pa"));
		string log = Path.Combine(_client, "launch.log");
		File.WriteAllText(Path.Combine(_client, "XDR.exe"), "#!/bin/sh\necho \"$@\" >> \"" + log + "\"\n");
		Process.Start("chmod", "+x \"" + Path.Combine(_client, "XDR.exe") + "\"").WaitForExit();
		_connector.RequestAssetLoad("pa");
		// The two starts are separate processes: the capture waits until the exam load has written its line.
		Assert.True(System.Threading.SpinWait.SpinUntil(() => File.Exists(log) && File.ReadAllLines(log).Length == 1, 10000));
		_connector.RequestAcquisition(new AcquisitionRequest(), new Patient { Guid = "R-1", FirstName = "Ann", LastName = "Lee", Gender = Patient.Genders.Female });
		Assert.True(System.Threading.SpinWait.SpinUntil(() => File.Exists(log) && File.ReadAllLines(log).Length == 2, 10000));
		Assert.Equal("/exam:E1", File.ReadAllLines(log)[0]);
	}
}
