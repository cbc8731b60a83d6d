using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Automator.Connector;
using Automator.EzDentConnector;
using Xunit;

public class ConnectorTests
{
	readonly IConnector _connector = new Connector();
	readonly string _data = Harness.DataFolder("EZDENT_DATA");
	readonly Patient _patient = new Patient { Guid = "C-7", FirstName = "Ann", LastName = "Lee", DateOfBirth = new DateTime(1980, 3, 7), Gender = Patient.Genders.Female };

	public ConnectorTests()
	{
		ConnectorSettings.EzDentBinPath = Harness.Stub("EzBridge");
		Harness.Png(Path.Combine(_data, "C-7", "IOSensor_R6_a.png"));
		Harness.Png(Path.Combine(_data, "C-7", "Panorama_PANO_b.png"), 8, 6);
		Harness.Png(Path.Combine(_data, "C-7", "Hologram_X_c.png"));
	}

	[Fact]
	public void IntegrationCreatesThePatientOnceAndOpensIt()
	{
		_connector.RequestIntegration(new Patient { Guid = "C-8", FirstName = "Bo", LastName = "Yu", DateOfBirth = new DateTime(1984, 3, 7) });
		_connector.RequestIntegration(new Patient { Guid = "C-8", FirstName = "Bo", LastName = "Yu", DateOfBirth = new DateTime(1984, 3, 7) });
		string created = File.ReadAllText(Path.Combine(_data, "C-8", "patient.xml"));
		Assert.Contains("Birthdate=\"03-07-1984\"", created);
		Assert.Contains("Gender=\"F\"", created);
		Assert.True(SpinUntil(() => File.Exists(Path.Combine(_data, "launch.log"))));
	}

	[Fact]
	public void MetadataMapsModalityAndAcquisitionMode()
	{
		_connector.SelectPatient(_patient);
		var errors = new List<Exception>();
		List<AssetMetadata> metadata = Harness.Metadata(_connector, errors);
		AssetMetadata sensor = metadata.Single(m => m.Guid == "IOSensor_R6_a.png");
		Assert.Equal(AssetCategory.Radiograph, sensor.Categories[0]);
		Assert.Equal(new[] { 16, 46 }, sensor.ToothNumbers);
		Assert.Equal(AssetCategory.Panorex, metadata.Single(m => m.Guid == "Panorama_PANO_b.png").Categories[0]);
		Assert.IsType<ArgumentOutOfRangeException>(Assert.Single(errors));
	}

	[Fact]
	public void MetadataKeepsItsPatientWhenThePatientIsCleared()
	{
		_connector.SelectPatient(_patient);
		var errors = new List<Exception>();
		List<AssetMetadata> metadata = Harness.Run<AssetMetadata>(_connector, "Metadata", "MetadataComplete", () => { _connector.RequestMetadata(); _connector.ClearPatient(); }, errors);
		Assert.Equal(new[] { 16, 46 }, metadata.Single(m => m.Guid == "IOSensor_R6_a.png").ToothNumbers);
	}

	[Fact]
	public void PreviewsAndDiagnosticsDownloadEachImage()
	{
		_connector.SelectPatient(_patient);
		var errors = new List<Exception>();
		Assert.Equal(8, Harness.Previews(_connector, errors, "Panorama_PANO_b.png", "missing.png").Single().PreviewImage.Width);
		Assert.Equal(4, Harness.Diagnostics(_connector, errors, "IOSensor_R6_a.png").Single().DiagnosticImage.Width);
		Assert.Empty(errors);
	}

	[Fact]
	public void AcquisitionRegistersThePatientThenStartsEzDent()
	{
		_connector.RequestAcquisition(new AcquisitionRequest { AcquisitionPreset = "FMX" }, _patient);
		Assert.True(File.Exists(Path.Combine(_data, "C-7", "patient.xml")));
		Assert.True(SpinUntil(() => File.Exists(Path.Combine(_data, "launch.log")) && File.ReadAllText(Path.Combine(_data, "launch.log")).Contains("/run:C-7")));
	}

	[Fact]
	public void AssetLoadOpensTheImageForTheSelectedPatient()
	{
		_connector.SelectPatient(_patient);
		_connector.RequestAssetLoad("IOSensor_R6_a.png");
		Assert.True(SpinUntil(() => File.Exists(Path.Combine(_data, "launch.log")) && File.ReadAllText(Path.Combine(_data, "launch.log")).Contains("/img:IOSensor_R6_a.png")));
	}

	static bool SpinUntil(Func<bool> condition) => System.Threading.SpinWait.SpinUntil(condition, 10000);
}
