using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Automator.Connector;
using Automator.SampleConnector;
using Xunit;

public class ConnectorTests
{
	readonly IConnector _connector = new Connector();

	List<AssetMetadata> Metadata(out Exception error)
	{
		var list = new List<AssetMetadata>(); Exception err = null; var done = new ManualResetEventSlim();
		_connector.MetadataReady += (s, m) => { lock (list) list.Add(m); };
		_connector.MetadataError += (s, e) => err = e;
		_connector.MetadataComplete += (s, e) => done.Set();
		_connector.RequestMetadata();
		Assert.True(done.Wait(30000));
		error = err;
		return list;
	}

	[Fact]
	public void MetadataOnlyAfterAPatientIsSelected()
	{
		_connector.ClearPatient();
		Assert.Empty(Metadata(out Exception error));
		Assert.NotNull(error);

		_connector.SelectPatient(new Patient { Guid = "P-1", FirstName = "Ann", LastName = "Lee" });
		List<AssetMetadata> metadata = Metadata(out error);
		Assert.Null(error);
		AssetMetadata viewset = metadata.Single(m => m.Guid == "BITE_VIEWSET");
		Assert.True(viewset.IsAssetViewset && !viewset.IsDiagnosticAvailable);
		Assert.Equal(AssetCategory.ThreeDeeModel, metadata.Single(m => m.Guid == "MODEL_01").Categories[0]);
	}

	[Fact]
	public void PreviewsAndDiagnosticsComeBackPerGuid()
	{
		_connector.SelectPatient(new Patient { Guid = "P-2" });
		var previews = new List<AssetPreview>(); var diagnostics = new List<AssetDiagnostic>(); int errors = 0;
		var done = new CountdownEvent(2);
		_connector.PreviewReady += (s, p) => { lock (previews) previews.Add(p); };
		_connector.DiagnosticReady += (s, d) => { lock (diagnostics) diagnostics.Add(d); };
		_connector.PreviewError += (s, e) => errors++;
		_connector.DiagnosticError += (s, e) => errors++;
		_connector.PreviewsComplete += (s, e) => done.Signal();
		_connector.DiagnosticsComplete += (s, e) => done.Signal();
		_connector.RequestPreviews(new[] { "BITE_VIEWSET", "NO_SUCH" });
		_connector.RequestDiagnostics(new[] { "MODEL_01", "NO_SUCH" }, false);
		Assert.True(done.Wait(30000));
		Assert.Equal(4, previews.Single().AssetRects.Length);
		Assert.NotNull(diagnostics.Single().DiagnosticData);
		Assert.Equal(2, errors);
	}

	[Fact]
	public void SettingsAreSavedOnlyWhenTheDialogIsConfirmed()
	{
		ConnectorSettings.IncludeSampleModels = true;
		foreach (DialogResult result in new[] { DialogResult.Cancel, DialogResult.OK })
		{
			using (var form = new Form())
			{
				UserControl control = _connector.GetSettingsControl();
				form.Controls.Add(control);
				form.Show();
				control.Controls.OfType<CheckBox>().Single(c => c.Text == "Include Sample Models").Checked = false;
				form.DialogResult = result;
				form.Close();
			}
			Assert.Equal(result != DialogResult.OK, ConnectorSettings.IncludeSampleModels);
		}
		ConnectorSettings.IncludeSampleModels = true;
	}
}
