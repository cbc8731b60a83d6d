using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Automator.Connector;
using Automator.LanvirioConnector;
using Automator.Utility;
using Xunit;

// Runs against the LanvirioWrapper.dll stand-in (stubs/native), which journals its calls to $LANVIRIO_JOURNAL.
public class ConnectorTests : IDisposable
{
	static readonly string Ini = Path.Combine(IniSettingsUtility.CommonAppDataPath, "Lanvirio Connector.ini");
	readonly string _saved = File.Exists(Ini) ? File.ReadAllText(Ini) : null;
	readonly string _root = Path.Combine(Path.GetTempPath(), "lanvirio-test-" + Guid.NewGuid().ToString("N"));
	readonly IConnector _connector = new Connector();
	readonly Patient _patient = new Patient { Guid = "42", FirstName = "Ann", LastName = "Lee", Gender = Patient.Genders.Female };

	public ConnectorTests()
	{
		Directory.CreateDirectory(Path.Combine(_root, "42"));
		Environment.SetEnvironmentVariable("LANVIRIO_JOURNAL", Path.Combine(_root, "journal.txt"));
		using (var bitmap = new Bitmap(8, 6)) bitmap.Save(Path.Combine(_root, "42", "a.bmp"), System.Drawing.Imaging.ImageFormat.Bmp);
		File.WriteAllText(Path.Combine(_root, "42", "a.bmp.teeth"), "3,30");
		_connector.SelectPatient(_patient);
	}

	public void Dispose()
	{
		if (_saved == null) File.Delete(Ini); else File.WriteAllText(Ini, _saved);
		Directory.Delete(_root, true);
	}

	[Fact]
	public void MetadataNeedsAPatientPathAndMapsUsaTeeth()
	{
		ConnectorSettings.PatientPath = "";
		var metadata = new List<AssetMetadata>(); var errors = new List<Exception>();
		_connector.MetadataReady += (s, m) => { lock (metadata) metadata.Add(m); };
		_connector.MetadataError += (s, e) => { lock (errors) errors.Add(e); };
		_connector.RequestMetadata();
		Assert.True(SpinWait.SpinUntil(() => errors.Count == 1, 30000));

		ConnectorSettings.PatientPath = _root;
		SpinWait.SpinUntil(() => false, 500);
		_connector.RequestMetadata();
		Assert.True(SpinWait.SpinUntil(() => metadata.Count == 1, 30000));
		Assert.Equal(new[] { 16, 46 }, metadata.Single().ToothNumbers);
		// The program's wide date and time of the image, and its colour flag.
		DateTime written = File.GetLastWriteTime(Path.Combine(_root, "42", "a.bmp"));
		Assert.Equal(written.AddTicks(-(written.Ticks % TimeSpan.TicksPerSecond)).ToUniversalTime(), metadata.Single().AcquisitionDate);
		Assert.Equal(new[] { AssetCategory.IntraoralColor }, metadata.Single().Categories);
	}

	[Fact]
	public void MetadataKeepsItsPatientWhenThePatientIsCleared()
	{
		ConnectorSettings.PatientPath = _root;
		var metadata = new List<AssetMetadata>(); var errors = new List<Exception>();
		_connector.MetadataReady += (s, m) => { lock (metadata) metadata.Add(m); };
		_connector.MetadataError += (s, e) => { lock (errors) errors.Add(e); };
		_connector.RequestMetadata();
		_connector.ClearPatient();
		Assert.True(SpinWait.SpinUntil(() => metadata.Count + errors.Count == 1, 30000));
		Assert.Empty(errors);
	}

	[Fact]
	public void PreviewsAndDiagnosticsComeFromTheImageFiles()
	{
		ConnectorSettings.PatientPath = _root;
		var images = new List<Bitmap>();
		_connector.PreviewReady += (s, p) => { lock (images) images.Add(p.PreviewImage); };
		_connector.DiagnosticReady += (s, d) => { lock (images) images.Add(d.DiagnosticImage); };
		_connector.RequestPreviews(new[] { "a.bmp", "none.bmp" });
		// One request after the other: Mono's libgdiplus, which turns both workers' DIBs into bitmaps, can fail
		// when two threads do that at once.
		Assert.True(SpinWait.SpinUntil(() => images.Count == 1, 30000));
		_connector.RequestDiagnostics(new[] { "a.bmp" }, false);
		Assert.True(SpinWait.SpinUntil(() => images.Count == 2, 30000));
		Assert.All(images, i => Assert.Equal(new Size(8, 6), i.Size));
	}

	[Fact]
	public void AcquisitionStartsTheProgramSendsThePatientAndPicksTheCaptureType()
	{
		ConnectorSettings.PatientPath = _root;
		_connector.RequestAcquisition(new AcquisitionRequest { Category = AssetCategory.ExtraoralXray, AcquisitionPreset = "Panoramic" }, _patient);
		_connector.RequestAcquisition(new AcquisitionRequest { Category = AssetCategory.Photo }, _patient);
		_connector.RequestAssetLoad("a.bmp");
		string[] journal = File.ReadAllLines(Path.Combine(_root, "journal.txt"));
		Assert.Equal(new[] { "start usa", "patient " + Path.Combine(_root, "42"), "acquire 1" }, journal.Take(3));
		Assert.Equal("open " + Path.Combine(_root, "42", "a.bmp"), journal.Last());
	}
}
