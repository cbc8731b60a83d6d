using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Automator.Connector;
using Automator.Utility;
using Automator.VisionXConnector;
using Xunit;

public class ConnectorTests
{
	readonly IConnector _connector = new Connector();
	readonly string _data = Harness.DataFolder("VDDS_DATA");

	public ConnectorTests()
	{
		// The native INI functions open C:\Windows\VDDS_MMI.INI as a plain name in the working folder.
		Environment.CurrentDirectory = _data;
		foreach (string module in new[] { "PATDATIMPORT", "MMOINFEXPORT", "MMOEXPORT", "MMOVIEW" })
			Kernel32.WritePrivateProfileString("DUERR_DENTAL_VISTASOFT", module, Harness.Stub(Path.Combine("VDDS", "vdds_module.py")), @"C:\Windows\VDDS_MMI.INI");
		Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Vistasoft"));
		Harness.Png(Path.Combine(_data, "X-1", "A1.1.11-13.png"));
		Harness.Png(Path.Combine(_data, "X-1", "B2.6.0.png"), 8, 6);
		Harness.Png(Path.Combine(_data, "X-1", "C3.34.0.png"));
		_connector.SelectPatient(new Patient { Guid = "X-1" });
	}

	[Fact]
	public void MetadataMapsTypeAndTeeth()
	{
		List<AssetMetadata> metadata = Harness.Metadata(_connector, new List<Exception>());
		Assert.Equal(new[] { AssetCategory.IntraOralStill, AssetCategory.ExtraOralPipo, AssetCategory.Video }, metadata.Select(m => m.Categories[0]).ToArray());
		Assert.Equal(DataFormat.Path, metadata[2].DiagnosticFormat);
		Assert.False(metadata[2].IsDiagnosticAvailable);
	}

	[Fact]
	public void PreviewsAndImagesComeFromTheExchange()
	{
		var errors = new List<Exception>();
		Assert.Equal(8, Harness.Previews(_connector, errors, "B2", "Z9").Single().PreviewImage.Width);
		Assert.Equal("A1", Harness.Diagnostics(_connector, errors, "A1").Single().Guid);
		Assert.Single(errors);
	}

	[Fact]
	public void AssetLoadOpensTheImageAndAcquisitionRegistersThePatient()
	{
		_connector.RequestAssetLoad("A1");
		Assert.True(System.Threading.SpinWait.SpinUntil(() => File.Exists(Path.Combine(_data, "launch.log")), 10000));
		_connector.RequestAcquisition(new AcquisitionRequest(), new Patient { Guid = "X-2", FirstName = "Bo", LastName = "Yu", DateOfBirth = new DateTime(1984, 3, 7) });
		Assert.Equal("Yu Bo 19840307", File.ReadAllText(Path.Combine(_data, "X-2", "patient.txt")).Trim());
	}
}
