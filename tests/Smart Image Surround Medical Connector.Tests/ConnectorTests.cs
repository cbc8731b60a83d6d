using System;
using System.IO;
using System.Windows.Forms;
using Automator.Connector;
using Automator.SurroundMedicalConnector;
using Xunit;

public class ConnectorTests
{
	readonly IConnector _connector = new Connector();
	readonly Patient _patient = new Patient { Guid = "P-7", FirstName = "Ann", LastName = "Lee", DateOfBirth = new DateTime(1980, 5, 1), Gender = Patient.Genders.Female };

	[Fact]
	public void IntegrationStartsPortrayWithThePatientAndRefusesAPatientWithoutId()
	{
		string dir = Path.Combine(Path.GetTempPath(), "portray-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		string exe = Path.Combine(dir, "Portray.exe"), output = Path.Combine(dir, "args.txt");
		File.WriteAllText(exe, "#!/bin/sh\necho \"$@\" > '" + output + "'\n");
		System.Diagnostics.Process.Start("chmod", "+x " + exe).WaitForExit();
		Environment.SetEnvironmentVariable("PORTRAY_EXE", exe);
		try
		{
			_connector.RequestIntegration(_patient);
			for (int i = 0; i < 50 && !File.Exists(output); i++) System.Threading.Thread.Sleep(100);
			Assert.Equal("P-7 Ann  Lee  1980-05-01 Female", File.ReadAllText(output).Trim());
			Assert.Throws<Exception>(() => _connector.RequestAcquisition(new AcquisitionRequest(), new Patient { LastName = "Lee" }));
		}
		finally { Environment.SetEnvironmentVariable("PORTRAY_EXE", null); Directory.Delete(dir, true); }
	}

	[Fact]
	public void MetadataPreviewAndDiagnosticRequestsCompleteWithoutAssets()
	{
		System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
		int completed = 0, items = 0;
		_connector.MetadataReady += (s, m) => items++;
		_connector.PreviewReady += (s, p) => items++;
		_connector.DiagnosticReady += (s, d) => items++;
		_connector.MetadataComplete += (s, e) => completed++;
		_connector.PreviewsComplete += (s, e) => completed++;
		_connector.DiagnosticsComplete += (s, e) => completed++;
		_connector.SelectPatient(_patient);
		_connector.RequestMetadata();
		Assert.Throws<Exception>(() => _connector.RequestMetadata());
		_connector.RequestPreviews(new[] { "X1" });
		_connector.RequestDiagnostics(new[] { "X1" }, false);
		for (int i = 0; i < 100 && completed < 3; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
		Assert.Equal(3, completed);
		Assert.Equal(0, items);
	}

	[Fact]
	public void ACancelledPreviewRequestEndsCancelledWithoutErrors()
	{
		System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
		int cancelled = 0, completed = 0, errors = 0;
		_connector.PreviewError += (s, e) => errors++;
		_connector.PreviewsCancelled += (s, e) => cancelled++;
		_connector.PreviewsComplete += (s, e) => completed++;
		_connector.RequestPreviews(new[] { "X1", "X2", "X3" });
		System.Threading.Thread.Sleep(100);
		_connector.CancelPreviewsRequest();
		for (int i = 0; i < 100 && cancelled + completed == 0; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
		Application.DoEvents();
		Assert.Equal(new[] { 1, 0, 0 }, new[] { cancelled, completed, errors });
	}
}
