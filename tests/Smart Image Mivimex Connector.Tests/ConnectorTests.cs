using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Automator.Connector;
using Automator.MivimexConnector;
using Xunit;

// Runs against the MIVIMEX_Wrapper.dll stand-in (stubs/native), whose store folder is $MIVIMEX_STORE.
public class ConnectorTests : IDisposable
{
	readonly string _store = Path.Combine(Path.GetTempPath(), "mivimex-test-" + Guid.NewGuid().ToString("N"));
	readonly IConnector _connector = new Connector();
	readonly Patient _patient = new Patient { Guid = "P-1", FirstName = "Ann", LastName = "Lee", DateOfBirth = new DateTime(1980, 2, 3) };

	public ConnectorTests()
	{
		Environment.SetEnvironmentVariable("MIVIMEX_STORE", _store);
		_connector.RequestIntegration(_patient);
		using (var bitmap = new Bitmap(8, 6)) bitmap.Save(Path.Combine(_store, "P-1", "a1.png"));
		File.WriteAllText(Path.Combine(_store, "P-1", "a1.png.txt"), "extraoral x-ray\n30\n");
		_connector.SelectPatient(_patient);
	}

	public void Dispose() => Directory.Delete(_store, true);

	[Fact]
	public void PatientWithoutFirstNameIsRefused()
	{
		Assert.True(File.Exists(Path.Combine(_store, "P-1", "patient.xml")));
		Assert.Throws<Exception>(() => _connector.RequestIntegration(new Patient { Guid = "P-2", LastName = "Lee" }));
	}

	[Fact]
	public void MetadataMapsCategoryAndToothAreas()
	{
		var metadata = new List<AssetMetadata>();
		_connector.MetadataReady += (s, m) => { lock (metadata) metadata.Add(m); };
		_connector.RequestMetadata();
		Assert.True(SpinWait.SpinUntil(() => metadata.Count == 1, 30000));
		Assert.Equal(AssetCategory.ExtraoralXray, metadata.Single().Categories.Single());
		Assert.Equal(new[] { 31, 32, 33, 34, 35, 36, 37, 38 }, metadata.Single().ToothNumbers);
	}

	[Fact]
	public void PreviewsAndDiagnosticsReportUnknownItems()
	{
		var images = new List<Bitmap>(); int errors = 0;
		_connector.PreviewReady += (s, p) => { lock (images) images.Add(p.PreviewImage); };
		_connector.DiagnosticReady += (s, d) => { lock (images) images.Add(d.DiagnosticImage); };
		_connector.PreviewError += (s, e) => errors++;
		_connector.DiagnosticError += (s, e) => errors++;
		_connector.RequestPreviews(new[] { "a1.png" });
		_connector.RequestDiagnostics(new[] { "a1.png", "none.png" }, false);
		Assert.True(SpinWait.SpinUntil(() => images.Count + errors == 3, 30000));
		Assert.Equal(2, images.Count(i => i.Width == 8));
		Assert.Equal(1, errors);
	}

	[Fact]
	public void AcquisitionRegistersAnUnknownPresetAndRetries()
	{
		_connector.RequestAcquisition(new AcquisitionRequest { AcquisitionPreset = "BWX4", AcquisitionDescription = "Bitewings", Category = AssetCategory.IntraoralXray, ToothNumbers = new[] { 16, 46 } }, _patient);
		Assert.Contains("<anatomy>16,46</anatomy>", File.ReadAllText(Path.Combine(_store, "P-1", "acquisition.xml")));
		Assert.Equal("BWX4", File.ReadAllText(Path.Combine(_store, "presets.txt")).Trim());
	}
}
