using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Automator.Connector;
using Automator.VALDETIAConnector;
using Xunit;

public class ConnectorTests
{
	readonly IConnector _connector = new Connector();
	readonly string _cases = Harness.DataFolder("VALDETIA_CASES");

	public ConnectorTests()
	{
		File.WriteAllText(Path.Combine(_cases, "practice.txt"), "PR-9");
		Harness.Png(Path.Combine(_cases, "V-1", "case1", "photo.jpg"), 6, 5);
		File.WriteAllText(Path.Combine(_cases, "V-1", "case1", "model.stl"), "solid m");
		File.WriteAllText(Path.Combine(_cases, "V-1", "case1", "notes.txt"), "n");
		Directory.CreateDirectory(Path.Combine(_cases, "V-1", "empty"));
		_connector.SelectPatient(new Patient { Guid = "V-1" });
	}

	List<AssetMetadata> Metadata() => Harness.Metadata(_connector, new List<Exception>());

	[Fact]
	public void MetadataListsCaseFilesThisConnectorCanShow()
	{
		List<AssetMetadata> metadata = Metadata();
		Assert.Equal(new[] { AssetCategory.CBCT, AssetCategory.Photo }, metadata.Select(m => m.Categories[0]).OrderBy(c => c).ToArray());
		AssetMetadata photo = metadata.Single(m => m.Categories[0] == AssetCategory.Photo);
		Assert.True(photo.IsDiagnosticAvailable);
		// A photo's diagnostic is its image, which the host opens in its own viewer.
		Assert.Equal(DataFormat.Bitmap, photo.DiagnosticFormat);
	}

	[Fact]
	public void PreviewsAndDiagnosticsNeedTheCaseListFirst()
	{
		var errors = new List<Exception>();
		Assert.Empty(Harness.Previews(_connector, errors, "unknown"));
		Assert.Single(errors);
		string photo = Metadata().Single(m => m.Categories[0] == AssetCategory.Photo).Guid;
		Assert.Equal(6, Harness.Previews(_connector, errors, photo).Single().PreviewImage.Width);
		Assert.Equal(5, Harness.Diagnostics(_connector, errors, photo).Single().DiagnosticImage.Height);
		Assert.Single(errors);
	}

	[Fact]
	public void AssetLoadAndIntegrationStartTheExchangeProgram()
	{
		string guid = Metadata().First().Guid;
		Assert.ThrowsAny<Exception>(() => _connector.RequestAssetLoad(guid));
		string log = Path.Combine(_cases, "launch.log");
		File.WriteAllText(Path.Combine(_cases, "VALDETIA.exe"), "#!/bin/sh\necho \"$@\" >> \"" + log + "\"\n");
		Process.Start("chmod", "+x \"" + Path.Combine(_cases, "VALDETIA.exe") + "\"").WaitForExit();
		_connector.RequestIntegration(new Patient { Guid = "V-1", FirstName = "Ann", LastName = "Lee", DateOfBirth = new DateTime(1980, 3, 7) });
		Assert.True(System.Threading.SpinWait.SpinUntil(() => File.Exists(log) && File.ReadAllText(log).Contains("/patient:V-1 /first:Ann /last:Lee /dob:1980-03-07"), 10000));
	}
}
