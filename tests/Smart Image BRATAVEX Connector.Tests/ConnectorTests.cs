using System;
using System.Threading;
using Automator.BRATAVEXConnector;
using Automator.Connector;
using Xunit;

// No BRATAVEX Image installation here: its database location (App Paths key, ClioSoft.ini) is absent.
public class ConnectorTests
{
	[Fact]
	public void MetadataReportsTheMissingDatabaseUnlessTheCloudBridgeIsOn()
	{
		IConnector connector = new Connector();
		var errors = 0; var done = new SemaphoreSlim(0);
		connector.MetadataError += (s, e) => errors++;
		connector.MetadataComplete += (s, e) => done.Release();
		connector.SelectPatient(new Patient { Guid = "42", FirstName = "Ann", LastName = "Lee", DateOfBirth = new DateTime(1980, 2, 3) });
		try
		{
			ConnectorSettings.BratavexCloudBridge = true;
			connector.RequestMetadata();
			Assert.True(done.Wait(30000));
			Assert.Equal(0, errors);
			ConnectorSettings.BratavexCloudBridge = false;
			connector.RequestMetadata();
			Assert.True(done.Wait(30000) && SpinWait.SpinUntil(() => errors == 1, 5000));
		}
		finally { ConnectorSettings.BratavexCloudBridge = false; }
	}
}
