using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FluentScheduler;
using Pelnero.Tracing;
using Pelnero.Tracing.EventTracking;
using Pelnero.Tracing.EventTracking.Pendo;
using Pelnero.Tracing.JobScheduler.Jobs;
using Rallato.Common;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

/// <summary>
/// 061's events, jobs and trace file. Events go to the Pendo stand-in (port 8793, App.config), which writes
/// each one it accepts as a JSON line to a file of this test's own.
/// </summary>
public class TrackingTests : IDisposable
{
    private readonly string events = Path.GetTempFileName();
    private readonly Process service;

    public TrackingTests()
    {
        string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "PendoStandIn", "pendo_service.py");
        service = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" \"{events}\" 8793") { UseShellExecute = false });
        // Under load the stand-in may take more than a second to listen: wait until it accepts (at most 15 s).
        SpinWait.SpinUntil(() =>
        {
            try { using (new System.Net.Sockets.TcpClient("127.0.0.1", 8793)) return true; }
            catch (System.Net.Sockets.SocketException) { Thread.Sleep(100); return false; }
        }, 15000);
    }

    public void Dispose()
    {
        service.Kill();
        service.WaitForExit();
        File.Delete(events);
    }

    private static ITrackingEventService Service() => new TrackingEventServiceFactory().CreatePendoTrackingEventService(EPelneroModule.Ledger);

    [Fact]
    public async Task BuiltEventIsPublishedWithItsPropertiesAndContext()
    {
        var service = Service();
        var trackingEvent = service.GetEventBuilder().SetEventName("Open.Chart").AddProperty("Tab", "Perio").Build();
        await service.PublishAsync(trackingEvent);

        string line = File.ReadAllLines(events).Single();
        Assert.Contains("\"event\": \"Open.Chart\"", line);
        Assert.Contains("\"Tab\": \"Perio\"", line);
        Assert.Contains("\"EventId\": \"" + trackingEvent.EventId + "\"", line);
        Assert.Contains("\"ClientId\": \"Pelnero\"", line);
    }

    [Fact]
    public async Task EventThatTheTrackApiRefusesIsLoggedNotThrown()
    {
        var service = Service();
        await service.PublishAsync(service.GetEventBuilder().AddProperty("Tab", "Perio").Build());   // no event name
        Assert.Empty(File.ReadAllLines(events));
    }

    [Fact]
    public void ScheduledEmailTrendsJobPublishesSharedAndUniqueAddresses()
    {
        using (Connection con = Manager.GetNewConnection())
        {
            con.ExecuteSQLNonQuery("DELETE FROM admin.erxprovinfo WHERE providerid LIKE 'TT%'");
            foreach (var row in new[] { new[] { "TT1", "front@practice.test" }, new[] { "TT2", " front@practice.test " }, new[] { "TT3", "dr@practice.test" }, new[] { "TT4", "" } })
                con.ExecuteSQLNonQuery("INSERT INTO admin.erxprovinfo (providerid, email) VALUES (?, ?)", new SPParamTuple("@p", row[0]), new SPParamTuple("@e", row[1]));
        }
        try
        {
            var job = new PublishUserEmailTrendsJob(Service(), new ErxProvInfoService());
            var scheduler = new ScheduleReoccuringTrackEvents();
            scheduler.ScheduleEventTrackerJobs(new Dictionary<Action, Action<Schedule>> { { () => job.ExecuteAsync().Wait(), schedule => { } } });
            scheduler.Start();
            // The job's three posts reach the stand-in's file one by one: wait for them (at most 30 s) rather than a fixed time.
            Func<List<string>> sentLines = () => File.ReadAllLines(events).Where(l => l.Contains("\"Pelnero_UserID\": \"TT")).ToList();
            SpinWait.SpinUntil(() => sentLines().Count >= 3, 30000);
            Thread.Sleep(500);
            scheduler.Stop();

            var sent = sentLines();
            Assert.Equal(3, sent.Count);
            Assert.Contains(sent, l => l.Contains("\"TT1\"") && l.Contains("shared_within_practice"));
            Assert.Contains(sent, l => l.Contains("\"TT3\"") && l.Contains("\"unique\""));
        }
        finally
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery("DELETE FROM admin.erxprovinfo WHERE providerid LIKE 'TT%'");
        }
    }

    [Fact]
    public void TimersAndErrorsAreTracedToTheFile()
    {
        string trace = Path.GetTempFileName();
        ZennoNo.InitializeTracing(trace);
        ZennoNo.StartTimer("load");
        ZennoNo.WriteErrorLine("no chart");
        ZennoNo.StopTimer("loaded");
        ZennoNo.StopTimer("no open timer");   // a stop without a start writes nothing
        ZennoNo.Close();

        var lines = File.ReadAllLines(trace);
        File.Delete(trace);
        Assert.Equal(3, lines.Length);
        Assert.Contains("\tTimer(load)\tStarting Timer\t", lines[0]);
        Assert.EndsWith("\tError\tno chart", lines[1]);
        Assert.Contains("\tTimer(load)\tloaded\t00:00:", lines[2]);
    }
}
