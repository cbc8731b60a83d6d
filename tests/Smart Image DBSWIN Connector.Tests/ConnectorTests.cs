using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Automator.Connector;
using Automator.DBSWINConnector;
using Automator.Utility;
using Xunit;

public class ConnectorTests
{
	readonly IConnector _connector = new Connector();
	readonly string _data = Harness.DataFolder("VDDS_DATA");

	public ConnectorTests()
	{
		// The native INI functions open C:\Windows\VDDS_MMI.INI as a plain name in the working folder.
		Environment.CurrentDirectory = _data;
		foreach (string module in new[] { "PATDATIMPORT", "MMOINFEXPORT", "MMOEXPORT" })
			Kernel32.WritePrivateProfileString("DUERR_DBSWIN", module, Harness.Stub(Path.Combine("VDDS", "vdds_module.py")), @"C:\Windows\VDDS_MMI.INI");
		Harness.Png(Path.Combine(_data, "D-1", "A1.1.11-13.png"));
		Harness.Png(Path.Combine(_data, "D-1", "B2.6.0.png"), 8, 6);
		Harness.Png(Path.Combine(_data, "D-1", "C3.12.0.png"));
		Harness.Png(Path.Combine(_data, "D-1", "E5.99.0.png"));
		_connector.SelectPatient(new Patient { Guid = "D-1" });
	}

	[Fact]
	public void MetadataMapsTypeAndTeeth()
	{
		var errors = new List<Exception>();
		List<AssetMetadata> metadata = Harness.Metadata(_connector, errors);
		Assert.Equal(new[] { "A1", "B2" }, metadata.Select(m => m.Guid).ToArray());
		Assert.Equal(AssetCategory.Radiograph, metadata[0].Categories[0]);
		Assert.Equal(new[] { 11, 12, 13 }, metadata[0].ToothNumbers);
		Assert.Equal(AssetCategory.Document, metadata[1].Categories[0]);
		Assert.IsType<ArgumentOutOfRangeException>(Assert.Single(errors));
	}

	[Fact]
	public void PreviewsAndImagesComeFromTheExchange()
	{
		var errors = new List<Exception>();
		Assert.Equal(8, Harness.Previews(_connector, errors, "B2").Single().PreviewImage.Width);
		Assert.Equal("A1", Harness.Diagnostics(_connector, errors, "A1", "Z9").Single().Guid);
		Assert.Contains("Unknown MMOID Z9", Assert.Single(errors).Message);
	}

	[Fact]
	public void AcquisitionRegistersThePatient()
	{
		_connector.RequestAcquisition(new AcquisitionRequest(), new Patient { Guid = "D-2", FirstName = "Bo", LastName = "Yu", DateOfBirth = new DateTime(1984, 3, 7) });
		Assert.Equal("Yu Bo 19840307", File.ReadAllText(Path.Combine(_data, "D-2", "patient.txt")).Trim());
	}
}
