using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Automator.BRATAVEXConnector;
using Automator.Connector;
using Xunit;

// Runs on the stand-in BRATAVEX install (stubs/BRATAVEX/setup.sh): patient 1001 has a two-image viewset (exam 1) and exam 2's image 3.
// The connector is created as 091's ConnectorManager does behind its signature and licence checks.
public class ConnectorTests
{
	static T[] Collect<T>(Action<EventHandler<T>> ready, Action<EventHandler> complete, Action request, int count)
	{
		var items = new ConcurrentQueue<T>(); var done = new ManualResetEventSlim();
		ready((s, e) => items.Enqueue(e));
		complete((s, e) => done.Set());
		request();
		Assert.True(done.Wait(30000) && SpinWait.SpinUntil(() => items.Count >= count, 5000));
		return items.ToArray();
	}

	[Fact]
	public void MetadataPreviewsAndDiagnosticsComeFromThePatientsExams()
	{
		IConnector connector = new Connector();
		connector.MetadataError += (s, e) => Assert.True(false, e.ToString());
		connector.SelectPatient(new Patient { Guid = "1001", FirstName = "Ann", LastName = "Lee", DateOfBirth = new DateTime(1980, 2, 3) });

		var metadata = Collect<AssetMetadata>(h => connector.MetadataReady += h, h => connector.MetadataComplete += h, connector.RequestMetadata, 4);
		Assert.Equal(new[] { "1", "2", "3", "E1" }, metadata.Select(m => m.Guid).OrderBy(g => g));
		Assert.Equal(new[] { "1", "2" }, metadata.Single(m => m.Guid == "E1").AssetGuids);
		Assert.Equal(new[] { 2, 3 }, metadata.Single(m => m.Guid == "1").ToothNumbers);

		var previews = Collect<AssetPreview>(h => connector.PreviewReady += h, h => connector.PreviewsComplete += h, () => connector.RequestPreviews(new[] { "E1", "3" }), 2);
		Assert.Equal(2, previews.Single(p => p.Guid == "E1").AssetRects.Length);
		Assert.Equal(640, previews.Single(p => p.Guid == "E1").PreviewImage.Width);
		Assert.Equal(60, previews.Single(p => p.Guid == "3").PreviewImage.Width);

		// Image 3 is kept inverted, turned and with diagnostic sharpening (NativeImaging.dll's stand-in).
		var diagnostics = Collect<AssetDiagnostic>(h => connector.DiagnosticReady += h, h => connector.DiagnosticsComplete += h, () => connector.RequestDiagnostics(new[] { "2", "3" }, false), 2);
		Assert.Equal(new[] { 240, 240 }, diagnostics.Select(d => d.DiagnosticImage.Width));
	}

	[Fact]
	public void CancellingAnIdleWorkerAgainIsAcceptedQuietly()
	{
		IConnector connector = new Connector();
		connector.CancelMetadataRequest();
		connector.CancelMetadataRequest();
	}
}
