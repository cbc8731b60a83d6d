using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Automator.Connector;
using Automator.HDXWillConnector;
using Xunit;

public class ConnectorTests
{
	readonly IConnector _connector = new Connector();
	readonly string _data = Harness.DataFolder("HDX_DATA");
	readonly Patient _patient = new Patient { Guid = "H-1", FirstName = "Ann", LastName = "Lee", DateOfBirth = new DateTime(1980, 3, 7), Gender = Patient.Genders.Male };

	public ConnectorTests()
	{
		ConnectorSettings.HdxBridgePath = Harness.Stub(Path.Combine("HDXBridge", "HDXBridge.exe"));
		Harness.Png(Path.Combine(_data, "H-1", "0", "bw.png"));
		Harness.Png(Path.Combine(_data, "H-1", "2", "pan.png"), 8, 6);
		Harness.Png(Path.Combine(_data, "H-1", "1", "ct.png"));
		_connector.SelectPatient(_patient);
	}

	List<AssetMetadata> Metadata() => Harness.Metadata(_connector, new List<Exception>());

	[Fact]
	public void MetadataListsImagesByModality()
	{
		List<AssetMetadata> metadata = Metadata();
		Assert.Equal(AssetCategory.Intraoral, metadata.Single(m => m.Guid == "bw.png").Categories[0]);
		AssetMetadata pan = metadata.Single(m => m.Guid == "pan.png");
		Assert.Equal(AssetCategory.Panoramic, pan.Categories[0]);
		Assert.False(pan.IsDiagnosticAvailable);
	}

	[Fact]
	public void PreviewsAndDiagnosticsDownloadEachImage()
	{
		var errors = new List<Exception>();
		Assert.Equal(8, Harness.Previews(_connector, errors, "pan.png").Single().PreviewImage.Width);
		Assert.Equal("bw.png", Harness.Diagnostics(_connector, errors, "bw.png", "missing.png").Single().Guid);
		Assert.Single(errors);
	}

	[Fact]
	public void PreviewsKeepTheirPatientWhenThePatientIsCleared()
	{
		var errors = new List<Exception>();
		List<AssetPreview> previews = Harness.Run<AssetPreview>(_connector, "Preview", "PreviewsComplete", () => { _connector.RequestPreviews(new[] { "pan.png" }); _connector.ClearPatient(); }, errors);
		Assert.Equal(8, previews.Single().PreviewImage.Width);
		Assert.Empty(errors);
	}

	[Fact]
	public void RegistrationAndAcquisitionReachTheBridge()
	{
		_connector.RequestIntegration(new Patient { Guid = "H-2", FirstName = "Bo", LastName = "Yu", DateOfBirth = new DateTime(1984, 3, 7) });
		Assert.Equal("Yu Bo 03-07-1984 F", File.ReadAllText(Path.Combine(_data, "H-2", "patient.txt")).Trim());
		_connector.RequestAcquisition(new AcquisitionRequest { AcquisitionPreset = "FMX" }, _patient);
		Assert.Contains("/acquire /id:H-1 /preset:FMX", File.ReadAllText(Path.Combine(_data, "launch.log")));
	}

	[Fact]
	public void AssetLoadOpensCtInTheViewerAndNeedsMetadataFirst()
	{
		Assert.Throws<KeyNotFoundException>(() => _connector.RequestAssetLoad("ct.png"));
		Metadata();
		_connector.RequestAssetLoad("ct.png");
		Assert.Contains("/view3d /id:H-1 /file:ct.png", File.ReadAllText(Path.Combine(_data, "launch.log")));
	}
}
