using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Automator.Connector;
using Automator.SafecomConnector;
using Xunit;

// Safecom's store is a folder made here; ImaginIT.exe is the stand-in in stubs/SafecomImage, which logs each launch.
public class ConnectorTests : IDisposable
{
	const string Xray = "2024-05-06_10-11-12_I#IXI#_T#_16-14_T#.jpg", Camera = "2024-05-07_10-11-12_I#ICI#.png";
	static readonly string Root = Path.Combine(Path.GetTempPath(), "safecom-test");
	static readonly string Ini = Path.Combine(Path.GetDirectoryName(typeof(Connector).Assembly.Location), "SMART IMAGE_SAFECOMIMAGE.ini");
	static readonly string Stub = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Ini), "..", "stubs", "SafecomImage", "ImaginIT.exe"));
	readonly IConnector _connector = new Connector();
	readonly Patient _patient = new Patient { Guid = "42", FirstName = "Ann", LastName = "Lee" };

	public ConnectorTests()
	{
		string images = Path.Combine(Root, "Lee Ann 42", "Images");
		Directory.CreateDirectory(Path.Combine(images, "Thumbs"));
		File.WriteAllText(Ini, $"[General]\nSCI_APP_Path={Stub}\nSCI_PatientsData_PATH={Root}\n");
		foreach (string name in new[] { Xray, Camera, "bad-name.png" })
			using (var bitmap = new Bitmap(6, 4)) { bitmap.Save(Path.Combine(images, "Thumbs", name)); bitmap.Save(Path.Combine(images, name)); }
		// Mono's GDI+ takes the connector's "Images\Thumbs" literally: that name points at the thumbs folder.
		Process.Start("ln", $"-sfn Images/Thumbs \"{images}\\Thumbs\"").WaitForExit();
		Environment.SetEnvironmentVariable("SAFECOM_DATA", Root);
		_connector.SelectPatient(_patient);
	}

	public void Dispose()
	{
		File.Delete(Ini);
		Process.Start("rm", $"-rf \"{Root}\"").WaitForExit();
	}

	[Fact]
	public void MetadataComesFromTheThumbFileNames()
	{
		var metadata = new List<AssetMetadata>(); int errors = 0;
		_connector.MetadataReady += (s, m) => { lock (metadata) metadata.Add(m); };
		_connector.MetadataError += (s, e) => errors++;
		_connector.RequestMetadata();
		Assert.True(SpinWait.SpinUntil(() => metadata.Count + errors == 3, 30000));
		Assert.Equal(1, errors);
		AssetMetadata xray = metadata.Single(m => m.Guid == Xray), camera = metadata.Single(m => m.Guid == Camera);
		Assert.Equal(new[] { 16, 15, 14 }, xray.ToothNumbers);
		Assert.True(xray.IsDiagnosticAvailable && !camera.IsDiagnosticAvailable);
		Assert.Equal(AssetCategory.ExtraoralColor, camera.Categories.Single());
	}

	[Fact]
	public void ViewsetTemplatesAndPrimaryTeethAreRead()
	{
		const string Primary = "2024-05-08_10-11-12_I#IXI#_T#_51-54_T#.jpg", Viewset = "2024-05-09_10-11-12_I#STI#.png";
		string folder = Path.Combine(Root, "Lee Ann 42");
		foreach (string name in new[] { Primary, Viewset })
			using (var bitmap = new Bitmap(6, 4)) bitmap.Save(Path.Combine(folder, "Images", "Thumbs", name));
		// A section follows the viewset's closing tag.
		Directory.CreateDirectory(Path.Combine(folder, "Templates"));
		File.WriteAllText(Path.Combine(folder, "Templates", Path.ChangeExtension(Viewset, ".tmpl")),
			$"[Cool_SmartImage]\nsize:Width12_Height4\n{Xray}:Height4_Width6_X0_Y0\n[Cool_Close]\n[Cool_Other]\nnote\n");
		var metadata = new List<AssetMetadata>(); int errors = 0;
		_connector.MetadataReady += (s, m) => { lock (metadata) metadata.Add(m); };
		_connector.MetadataError += (s, e) => errors++;
		_connector.RequestMetadata();
		Assert.True(SpinWait.SpinUntil(() => metadata.Count + errors == 5, 30000));
		Assert.Equal(1, errors);
		Assert.Equal(new[] { 54, 53, 52, 51 }, metadata.Single(m => m.Guid == Primary).ToothNumbers);
		Assert.Equal(new[] { Xray }, metadata.Single(m => m.Guid == Viewset).AssetGuids);
	}

	[Fact]
	public void PreviewsAndDiagnosticsLoadTheImageFiles()
	{
		var images = new List<Bitmap>(); int errors = 0;
		_connector.PreviewReady += (s, p) => { lock (images) images.Add(p.PreviewImage); };
		_connector.DiagnosticReady += (s, d) => { lock (images) images.Add(d.DiagnosticImage); };
		_connector.PreviewError += (s, e) => errors++;
		_connector.RequestPreviews(new[] { Xray, "none.png" });
		_connector.RequestDiagnostics(new[] { Xray }, false);
		Assert.True(SpinWait.SpinUntil(() => images.Count == 2 && errors == 1, 30000));
	}

	[Fact]
	public void AcquisitionLaunchesSafecomWithTheCaptureType()
	{
		Assert.Throws<Exception>(() => _connector.RequestAcquisition(new AcquisitionRequest { Category = AssetCategory.Photo }, _patient));
		_connector.RequestAcquisition(new AcquisitionRequest { Category = AssetCategory.Panoramic, AcquisitionPreset = "Cephalometric" }, _patient);
		string log = Path.Combine(Root, "launch.log");
		Assert.True(SpinWait.SpinUntil(() => File.Exists(log) && File.ReadAllText(log).Contains("#SCI_Ceph##_"), 30000));
	}
}
