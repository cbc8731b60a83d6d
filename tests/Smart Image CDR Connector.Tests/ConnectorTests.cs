using System;
using System.IO;
using Automator.CDRConnector;
using Automator.Connector;
using Xunit;

// The CDR connector on the CDR stand-ins (stubs/Interop.CDR*) over a CDR_DATA folder made here.
// Every job releases its CDR objects with Marshal.ReleaseComObject, which the runtime allows only for
// real COM objects, so each job stops at its first release. (Metadata, previews and diagnostics
// throw there inside async void methods, which ends the process: they are not run here.)
public class ConnectorTests
{
	readonly IConnector _connector = new Connector();

	[Fact]
	public void AcquisitionCreatesThePatientThenStopsAtTheFirstComRelease()
	{
		string data = Harness.DataFolder("CDR_DATA");
		var patient = new Patient { Guid = "P-30", FirstName = "Ann", LastName = "Lee", DateOfBirth = new DateTime(1980, 5, 1) };
		_connector.SelectPatient(patient);
		var error = Assert.Throws<ArgumentException>(() => _connector.RequestAcquisition(new AcquisitionRequest(), patient));
		Assert.Contains("Com object", error.Message);
		Assert.Equal(new[] { "Ann", "Lee", "1980-05-01" }, File.ReadAllLines(Path.Combine(data, "P-30", "patient.txt")));
	}
}
