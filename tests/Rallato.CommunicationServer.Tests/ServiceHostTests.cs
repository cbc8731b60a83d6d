using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Rallato.AdminCore.Interface;
using Xunit;

namespace Rallato.CommunicationServer.Tests
{
    // Hosts the AdminCore applets as the service does, on loopback (HostAddress in App.config);
    // Mono's event log is pointed at a local folder so that the entries can be read back.
    public class ServiceHostTests
    {
        static readonly string bin = AppDomain.CurrentDomain.BaseDirectory; // the suite's bin, not the shadow copy

        static ServiceHostTests()
        {
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Path.GetTempPath(), "commlog" + Guid.NewGuid().ToString("N")));
        }

        static EventLog Log()
        {
            new RallatoCommServer().Dispose(); // creates the event source, as the service does
            return new EventLog("PelneroCommLog", ".", "PelneroCommServer");
        }

        [Fact]
        public void HostService_ServesAdminCoreAppletsOverNetTcp()
        {
            var host = RallatoServiceHost.HostService(Path.Combine(bin, "Rallato.AdminCore.dll"), Log(), out AppDomain domain);
            Assert.NotNull(host);
            string msg = string.Empty;
            try
            {
                Assert.True(host.Start(ref msg), msg);
                var hd = new ChannelFactory<IGetServerHardDriveInfo>(new NetTcpBinding(SecurityMode.None),
                    "net.tcp://127.0.0.1:" + AdminCoreCommandsInfo.ServerHDInfoPort + "/" + AdminCoreCommandsInfo.ServerHDInfoAddress).CreateChannel();
                Assert.InRange(hd.GetServerDateTime(), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
                Assert.True(hd.GetHDCapacity() > 0);
                ((IClientChannel)hd).Close();
            }
            finally
            {
                host.Shutdown();
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void HostService_MissingApplet_IsLoggedAndNotHosted()
        {
            var log = Log();
            var host = RallatoServiceHost.HostService(Path.Combine(bin, "NoSuchApplet.dll"), log, out AppDomain domain);

            Assert.Null(host);
            Assert.Null(domain);
            Assert.Contains(log.Entries.Cast<EventLogEntry>(), e => e.Message.StartsWith("Error initializing applet: Exception thrown from assembly:") && e.Message.Contains("NoSuchApplet.dll"));
        }
    }
}
