using System.Collections.Concurrent;
using System.ServiceModel;
using System.ServiceProcess;
using Rallato.Common.Tracker;
using Xunit;

namespace ZenroRen.Tests
{
    /// <summary>
    /// Mono's WCF has no net.pipe client channel, so the client's own proxy factory is replaced by an
    /// in-process service that records what it is sent; everything else is TrackerClient's own code.
    /// </summary>
    public class TrackerClientTests
    {
        class RecordingService : ITrackerService
        {
            public readonly BlockingCollection<string> Calls = new BlockingCollection<string>();
            public bool Alive = true;
            public void Start(string serial, string userId, int pid) { Calls.Add("Start " + serial); }
            public void TrackEvent(string serial, string category, string name, string value, string userId, int pid) { Calls.Add(string.Join(" ", "Track", serial, category, name, value)); }
            public void Stop(string userId, string serial) { Calls.Add("Stop " + serial); }
            public bool IsAlive() { if (!Alive) throw new CommunicationException("pipe not found"); return true; }
            public string Next() { string call; return Calls.TryTake(out call, 5000) ? call : "(none)"; }
        }

        class RunningService : IServiceController
        {
            public ServiceControllerStatus GetStatus() { return ServiceControllerStatus.Running; }
            public bool Start() { return true; }
        }

        class ServiceState : IServiceController
        {
            public ServiceControllerStatus Status;
            public ServiceControllerStatus GetStatus() { return Status; }
            public bool Start() { return true; }
        }

        class LocalClient : TrackerClient
        {
            readonly ITrackerService service;
            readonly IServiceController controller;
            public LocalClient(ITrackerService service, IServiceController controller = null) { this.service = service; this.controller = controller ?? new RunningService(); }
            protected override ITrackerService GetWCFTrackerProxy() { return service; }
            protected override IServiceController GetUsageServiceController() { return controller; }
        }

        [Fact]
        public void ModuleSessionIsStartedAndStopped()
        {
            var service = new RecordingService();
            var client = new LocalClient(service);
            string error;
            Assert.True(client.Initialize(out error));
            Assert.Equal(1, client.Start("Chart", "SER1"));
            Assert.Equal("Start SER1", service.Next());
            Assert.Equal(1, client.StopTracking());
            Assert.Equal("Stop SER1", service.Next());
        }

        [Fact]
        public void UsageEventsAreSentForTheModuleOrItsOverride()
        {
            var service = new RecordingService();
            var client = new LocalClient(service);
            string error;
            Assert.True(client.Initialize(out error));
            client.Start("Chart", "SER1");
            service.Next();
            Assert.Equal(1, client.TrackEvent("Open", "Screen", false));
            Assert.Equal("Track SER1 Chart Open Screen", service.Next());
            Assert.Equal(1, client.OverrideModuleTrackSynchronous("Ledger", "Open", "WS1"));
            Assert.Equal("Track SER1 Ledger Open WS1", service.Next());
        }

        [Fact]
        public void TrackingStartsOnceTheServiceRunsAfterAFailedInitialize()
        {
            // The proxy is process-wide: this test starts as a new process does, with none.
            typeof(TrackerClient).GetField("proxy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            var service = new RecordingService();
            var state = new ServiceState { Status = ServiceControllerStatus.Stopped };
            var client = new LocalClient(service, state);
            string error;
            Assert.False(client.Initialize(out error));
            state.Status = ServiceControllerStatus.Running;
            Assert.Equal(1, client.Start("Chart", "SER1"));
            Assert.Equal("Start SER1", service.Next());
        }

        [Fact]
        public void TrackingIsRefusedWhileTheServiceIsMissingOrUnreachable()
        {
            string error;
            Assert.False(new TrackerClient().Initialize(out error));
            Assert.Contains("Pelnero Client Service", error);
            Assert.Equal(-1, Tracker.Start("Chart", "SER1"));
            Assert.Equal(-1, Tracker.TrackEvent("Open"));

            Assert.False(new LocalClient(new RecordingService { Alive = false }).Initialize(out error));
            Assert.Equal("", error);
        }
    }
}
