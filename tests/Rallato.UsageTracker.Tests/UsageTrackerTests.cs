using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Rallato.UsageTracker;
using Xunit;

/// <summary>
/// The tracker service of 009, called in process as its WCF host would call it; events go to the Pendo
/// stand-in (port 8794, App.config), which writes each one it accepts as a JSON line to this test's file.
/// </summary>
public class UsageTrackerTests : IDisposable
{
    private class Tracker : PelneroUsageTracker
    {
        public void Clean() => CleanSessions();
    }

    private readonly string events = Path.GetTempFileName();
    private readonly Process service;

    public UsageTrackerTests()
    {
        UserProcessesManager.Clear();
        string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "PendoStandIn", "pendo_service.py");
        service = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" \"{events}\" 8794") { UseShellExecute = false });
        Thread.Sleep(1000);
    }

    public void Dispose()
    {
        UserProcessesManager.Clear();
        service.Kill();
        service.WaitForExit();
        File.Delete(events);
    }

    private string[] Sent()
    {
        for (int i = 0; i < 50 && File.ReadAllLines(events).Length == 0; i++)
            Thread.Sleep(100);
        Thread.Sleep(300);
        return File.ReadAllLines(events);
    }

    [Fact]
    public void SessionStartsTracksAndStops()
    {
        var tracker = new Tracker();
        int pid = Process.GetCurrentProcess().Id;
        Assert.True(tracker.IsAlive());
        tracker.Start("123456-DAB12H34", "DRSMITH", pid);
        Assert.Single(UserProcessesManager.GetSessionIds());

        tracker.TrackEvent("123456-DAB12H34", "Ledger", "Post Payment", "Amount: 40\nMethod: Check", "DRSMITH", pid);
        string line = Sent().Single();
        string session = UserProcessesManager.GetSessionIds().Single();
        Assert.Contains("\"event\": \"POST_PAYMENT\"", line);
        Assert.Contains("\"accountid\": \"123456-DAB12H34\"", line);
        Assert.Contains("\"visitorid\": \"" + session + "\"", line);
        Assert.Contains("\"_Amount_\": \"40\"", line);
        Assert.Contains("\"module\": \"Ledger\"", line);

        tracker.Stop("DRSMITH", "123456-DAB12H34");
        Assert.Empty(UserProcessesManager.GetSessionIds());
    }

    [Fact]
    public void PropertyValueKeepsItsColonsAndARepeatedNameIsSent()
    {
        var tracker = new Tracker();
        int pid = Process.GetCurrentProcess().Id;
        tracker.Start("123456-DAB12H34", "DRSMITH", pid);
        tracker.TrackEvent("123456-DAB12H34", "Schedule", "Move Appointment", "Time: 10:30\nTime: 11:15", "DRSMITH", pid);
        Assert.Contains("\"_Time_\": \"11:15\"", Sent().Single());
        tracker.Stop("DRSMITH", "123456-DAB12H34");
    }

    [Fact]
    public void SessionWithoutUserIsStoppedWithoutUser()
    {
        var tracker = new Tracker();
        tracker.Start("123456-DAB12H34", "", Process.GetCurrentProcess().Id);
        tracker.Stop("", "123456-DAB12H34");
        Assert.Empty(UserProcessesManager.GetSessionIds());
    }

    [Fact]
    public void SessionsOfExitedProcessesAreDropped()
    {
        var tracker = new Tracker();
        var exited = Process.Start(new ProcessStartInfo("true") { UseShellExecute = false });
        exited.WaitForExit();
        tracker.Start("123456-DAB12H34", "FRONTDESK", exited.Id);
        tracker.Start("123456-DAB12H34", "DRSMITH", Process.GetCurrentProcess().Id);
        Assert.Equal(2, UserProcessesManager.GetSessionIds().Count);

        tracker.Clean();
        Assert.Single(UserProcessesManager.GetSessionIds());
        Assert.True(UserProcessesManager.Contains(UserProcessesManager.GetSessionIds()[0], Process.GetCurrentProcess().Id));
    }
}
