using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Automator.Connector;
using Automator.DEXISConnector;
using Xunit;

public class ConnectorTests : IDisposable
{
	readonly string _data = Harness.DataFolder("DEXIS_DATA");
	readonly Process _service;
	readonly IConnector _connector;
	readonly Patient _patient = new Patient { Guid = "-5", FirstName = "Ann", LastName = "Lee", DateOfBirth = new DateTime(1980, 3, 7) };

	public ConnectorTests()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		ConnectorSettings.KavoPort = port.ToString();
		_service = Process.Start(new ProcessStartInfo(Harness.Stub(Path.Combine("DEXISIntegrator", "dexis-integrator-gui.exe")), port.ToString()) { UseShellExecute = false });
		System.Threading.SpinWait.SpinUntil(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } }, 10000);
		// Negative patient ids are sent as their unsigned 32-bit value.
		Harness.Png(Path.Combine(_data, "4294967291", "exam1", "IOR_3-4_m1.png"));
		Harness.Png(Path.Combine(_data, "4294967291", "exam1", "EOP__m2.png"), 8, 6);
		Harness.Png(Path.Combine(_data, "4294967291", "exam2", "XYZ__m3.png"));
		_connector = new Connector();
		_connector.SelectPatient(_patient);
	}

	public void Dispose() => _service.Kill();

	[Fact]
	public void MetadataListsThePatientsMedia()
	{
		var errors = new List<Exception>();
		List<AssetMetadata> metadata = Harness.Metadata(_connector, errors);
		Assert.Equal(new[] { "m1", "m2" }, metadata.Select(m => m.Guid).OrderBy(g => g).ToArray());
		AssetMetadata radiograph = metadata.Single(m => m.Guid == "m1");
		Assert.Equal(AssetCategory.IntraoralRadiograph, radiograph.Categories[0]);
		Assert.Equal(new[] { 3, 4 }, radiograph.ToothNumbers);
		Assert.Contains("XYZ", Assert.Single(errors).Message);
		_connector.SelectPatient(new Patient { Guid = "nobody" });
		Assert.Empty(Harness.Metadata(_connector, errors));
	}

	[Fact]
	public void PreviewsAndDiagnosticsLoadTheMediaFiles()
	{
		var errors = new List<Exception>();
		Assert.Equal(8, Harness.Previews(_connector, errors, "m2").Single().PreviewImage.Width);
		Assert.Equal("m1", Harness.Diagnostics(_connector, errors, "m1", "m9").Single().Guid);
		Assert.IsType<System.Net.Http.HttpRequestException>(Assert.Single(errors));
	}

	[Fact]
	public void AcquisitionAndAssetLoadOpenDexis()
	{
		_connector.RequestAcquisition(new AcquisitionRequest { Category = AssetCategory.ExtraoralPhotograph }, _patient);
		ConnectorSettings.UseDexView = true;
		_connector.RequestAssetLoad("m1");
		ConnectorSettings.UseDexView = false;
		string[] log = File.ReadAllLines(Path.Combine(_data, "launch.log"));
		Assert.Contains("\"modality\": \"EOP\"", log[0]);
		Assert.Contains("\"patientId\": \"4294967291\"", log[0]);
		Assert.Contains("\"imageId\": \"m1\"", log[1]);
		Assert.Throws<Exception>(() => _connector.RequestAcquisition(new AcquisitionRequest { Category = AssetCategory.Video }, _patient));
	}

	[Fact]
	public void SettingsAreSavedOnlyWhenTheDialogIsConfirmed()
	{
		foreach (DialogResult result in new[] { DialogResult.Cancel, DialogResult.OK })
			using (var form = new Form())
			{
				UserControl control = _connector.GetSettingsControl();
				form.Controls.Add(control);
				form.Show();
				control.Controls.OfType<NumericUpDown>().Single().Value = 9999;
				form.DialogResult = result;
				form.Close();
				Assert.Equal(result == DialogResult.OK, ConnectorSettings.KavoPort == "9999");
			}
	}
}
