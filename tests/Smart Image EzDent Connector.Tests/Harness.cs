using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using Automator.Connector;
using Xunit;

/// <summary>
/// Drives a connector's request/event streams as 091's ConnectorHelper does; events are delivered
/// inline so that each Complete event follows its Ready events. Shared by the connector test projects.
/// </summary>
static class Harness
{
	class InlineContext : SynchronizationContext
	{
		public override void Post(SendOrPostCallback d, object state) => d(state);
	}

	public static List<T> Run<T>(IConnector c, string kind, string complete, Action start, List<Exception> errors)
	{
		SynchronizationContext.SetSynchronizationContext(new InlineContext());
		var items = new List<T>();
		var done = new ManualResetEventSlim();
		EventHandler<T> ready = (s, x) => { lock (items) items.Add(x); };
		EventHandler<Exception> error = (s, x) => { lock (errors) errors.Add(x); };
		EventHandler finished = (s, x) => done.Set();
		Type t = typeof(IConnector);
		t.GetEvent(kind + "Ready").AddEventHandler(c, ready);
		t.GetEvent(kind + "Error").AddEventHandler(c, error);
		t.GetEvent(complete).AddEventHandler(c, finished);
		try
		{
			start();
			Assert.True(done.Wait(30000));
		}
		finally
		{
			t.GetEvent(kind + "Ready").RemoveEventHandler(c, ready);
			t.GetEvent(kind + "Error").RemoveEventHandler(c, error);
			t.GetEvent(complete).RemoveEventHandler(c, finished);
		}
		return items;
	}

	public static List<AssetMetadata> Metadata(IConnector c, List<Exception> errors) =>
		Run<AssetMetadata>(c, "Metadata", "MetadataComplete", c.RequestMetadata, errors);

	public static List<AssetPreview> Previews(IConnector c, List<Exception> errors, params string[] guids) =>
		Run<AssetPreview>(c, "Preview", "PreviewsComplete", () => c.RequestPreviews(guids), errors);

	public static List<AssetDiagnostic> Diagnostics(IConnector c, List<Exception> errors, params string[] guids) =>
		Run<AssetDiagnostic>(c, "Diagnostic", "DiagnosticsComplete", () => c.RequestDiagnostics(guids, false), errors);

	public static string Png(string path, int width = 4, int height = 3)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		using (var bitmap = new Bitmap(width, height))
			bitmap.Save(path, ImageFormat.Png);
		return path;
	}

	/// <summary>A fresh data folder for a stand-in, named by the environment variable it reads.</summary>
	public static string DataFolder(string variable)
	{
		string folder = Path.Combine(Path.GetTempPath(), variable + "_" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		Environment.SetEnvironmentVariable(variable, folder);
		return folder;
	}

	public static string Stub(string relative) => Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", relative));
}
