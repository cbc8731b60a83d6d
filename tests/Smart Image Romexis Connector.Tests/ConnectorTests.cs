using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Automator.Connector;
using Automator.RomexisConnector;
using Xunit;

// Runs against the PmBridge.dll stand-in (stubs/native/pmbridge.c), which answers from $ROMEXIS_DATA.
public class ConnectorTests : IDisposable
{
	readonly string _root = Path.Combine(Path.GetTempPath(), "romexis-test-" + Guid.NewGuid().ToString("N"));
	readonly IConnector _connector = new Connector();
	readonly ConcurrentQueue<object> _events = new ConcurrentQueue<object>();

	public ConnectorTests()
	{
		string patient = Directory.CreateDirectory(Path.Combine(_root, "P-1")).FullName;
		// 101 intraoral x-ray (mask 1, 17), 102 photo, 103 restoration (STL), 104 an open image, 105 3D x-ray
		File.WriteAllText(Path.Combine(patient, "images.txt"),
			"101 3 20230105 93005 1,17\n102 2 20230106 101500 -\n103 10 20230107 120000 -\n104 6 20230107 120500 -\n105 8 20230108 80000 -\n");
		File.WriteAllText(Path.Combine(patient, "studies.txt"), "7 101,0,0,960,1080 0,0,0,0,0 102,960,0,960,1080\n");
		foreach (string id in new[] { "101", "102" })
			using (var bitmap = new Bitmap(8, 6)) bitmap.Save(Path.Combine(patient, id + ".bmp"), System.Drawing.Imaging.ImageFormat.Bmp);
		File.WriteAllText(Path.Combine(patient, "103.stl"), "solid s\nendsolid s\n");
		Environment.SetEnvironmentVariable("ROMEXIS_DATA", _root);

		_connector.MetadataReady += (s, m) => _events.Enqueue(m);
		_connector.PreviewReady += (s, p) => _events.Enqueue(p);
		_connector.DiagnosticReady += (s, d) => _events.Enqueue(d);
		_connector.MetadataError += (s, e) => _events.Enqueue(e);
		_connector.PreviewError += (s, e) => _events.Enqueue(e);
		_connector.DiagnosticError += (s, e) => _events.Enqueue(e);
		_connector.SelectPatient(new Patient { Guid = "P-1", FirstName = "Ann", LastName = "Lee" });
	}

	public void Dispose() => Directory.Delete(_root, true);

	T[] Wait<T>(Action request, int count)
	{
		request();
		Assert.True(SpinWait.SpinUntil(() => _events.Count >= count, 30000));
		Thread.Sleep(200);
		object[] events = _events.ToArray();
		while (_events.TryDequeue(out _)) { }
		Assert.Equal(count, events.Length);
		return events.OfType<T>().ToArray();
	}

	string[] Journal() => File.ReadAllLines(Path.Combine(_root, "romexis.log"));

	[Fact]
	public void MetadataListsImagesAndViewsetsButSkipsOpenImages()
	{
		AssetMetadata[] metadata = Wait<AssetMetadata>(_connector.RequestMetadata, 5);
		Assert.Equal(new[] { "101", "102", "103", "105", "V7" }, metadata.Select(m => m.Guid).OrderBy(g => g));
		AssetMetadata xray = metadata.Single(m => m.Guid == "101");
		Assert.Equal(AssetCategory.Radiograph, xray.Categories.Single());
		Assert.Equal(new[] { 11, 31 }, xray.ToothNumbers);
		Assert.Equal(new DateTime(2023, 1, 5, 9, 30, 5), xray.AcquisitionDate.ToLocalTime());
		Assert.Equal(DataFormat.Stl, metadata.Single(m => m.Guid == "103").DiagnosticFormat);
		Assert.False(metadata.Single(m => m.Guid == "105").IsDiagnosticAvailable);
		AssetMetadata viewset = metadata.Single(m => m.Guid == "V7");
		Assert.Equal(new[] { "101", "102" }, viewset.AssetGuids);
		Assert.Equal(new[] { AssetCategory.Radiograph, AssetCategory.Photo }, viewset.Categories);
	}

	[Fact]
	public void MetadataFailsWithoutRomexisOrPatient()
	{
		Environment.SetEnvironmentVariable("ROMEXIS_DATA", Path.Combine(_root, "missing"));
		Assert.Contains("DxStartRomexis", Wait<Exception>(_connector.RequestMetadata, 1).Single().Message);
		Environment.SetEnvironmentVariable("ROMEXIS_DATA", _root);
		_connector.ClearPatient();
		Assert.Single(Wait<NullReferenceException>(_connector.RequestMetadata, 1));
	}

	[Fact]
	public void PreviewsAndDiagnosticsComeBackPerGuid()
	{
		Wait<AssetMetadata>(_connector.RequestMetadata, 5);
		AssetPreview[] previews = Wait<AssetPreview>(() => _connector.RequestPreviews(new[] { "101", "V7", "999" }), 3);
		Assert.Equal(new Size(8, 6), previews.Single(p => p.Guid == "101").PreviewImage.Size);
		AssetPreview viewset = previews.Single(p => p.Guid == "V7");
		Assert.Equal(new[] { new Rectangle(0, 0, 960, 1080), new Rectangle(960, 0, 960, 1080) }, viewset.AssetRects);
		Assert.Equal(new Size(960, 540), viewset.PreviewImage.Size);

		AssetDiagnostic[] diagnostics = Wait<AssetDiagnostic>(() => _connector.RequestDiagnostics(new[] { "101", "103", "104" }, false), 3);
		Assert.NotNull(diagnostics.Single(d => d.Guid == "101").DiagnosticImage);
		Assert.Equal(File.ReadAllBytes(Path.Combine(_root, "P-1", "103.stl")), diagnostics.Single(d => d.Guid == "103").DiagnosticData);
	}

	[Fact]
	public void AssetLoadOpensTheViewsetsFirstImageAndAcquisitionCapturesOrSwitchesModule()
	{
		Wait<AssetMetadata>(_connector.RequestMetadata, 5);
		_connector.RequestAssetLoad("V7");
		Assert.Contains("open 101", Journal());

		var patient = new Patient { Guid = "P-1" };
		_connector.RequestAcquisition(new AcquisitionRequest { Category = AssetCategory.Panorex, AcquisitionPreset = "Cephalometric" }, patient);
		Assert.True(SpinWait.SpinUntil(() => Journal().Contains("capture 1"), 30000));
		_connector.RequestAcquisition(new AcquisitionRequest { Category = AssetCategory.ThreeDeeModel, AcquisitionPreset = "Model" }, patient);
		Assert.Equal("module 5", Journal().Last());
		Assert.Throws<Exception>(() => _connector.RequestAcquisition(new AcquisitionRequest { Category = AssetCategory.Video }, patient));
	}
}
