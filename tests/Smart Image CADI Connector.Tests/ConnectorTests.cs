using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Automator.CADIConnector;
using Automator.Connector;
using Automator.Utility;
using Xunit;

// CADI's Lanravik COM server can't be had here (Mono has no COM activation): jobs that open it report its failure.
public class ConnectorTests
{
	readonly IConnector _connector = new Connector();

	[Fact]
	public void MetadataReportsTheMissingImagingApplicationAndCompletes()
	{
		Exception error = null; var done = new ManualResetEventSlim();
		_connector.MetadataError += (s, e) => error = e;
		_connector.MetadataComplete += (s, e) => done.Set();
		_connector.SelectPatient(new Patient { Guid = "42", FirstName = "Ann", LastName = "Lee" });
		_connector.RequestMetadata();
		Assert.True(done.Wait(30000));
		Assert.NotNull(error);
	}

	[Fact]
	public void PatientsFolderIsSavedOnlyWhenTheDialogIsConfirmed()
	{
		string ini = Path.Combine(IniSettingsUtility.CommonAppDataPath, ConnectorSettings.IniFilename);
		string saved = File.Exists(ini) ? File.ReadAllText(ini) : null;
		try
		{
			ConnectorSettings.PatientsFolder = "/srv/cadi";
			foreach (DialogResult result in new[] { DialogResult.Cancel, DialogResult.OK })
				using (var form = new Form())
				{
					UserControl control = _connector.GetSettingsControl();
					form.Controls.Add(control);
					form.Show();
					control.Controls.OfType<TextBox>().Single().Text = "/srv/" + result;
					form.DialogResult = result;
					form.Close();
				}
			Assert.Equal("/srv/OK", ConnectorSettings.PatientsFolder);
		}
		finally
		{
			if (saved == null) File.Delete(ini); else File.WriteAllText(ini, saved);
		}
	}
}
