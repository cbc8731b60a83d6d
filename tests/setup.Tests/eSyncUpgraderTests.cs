using System;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using DigitalHighwayStandIn;
using Xunit;

namespace setup.Tests
{
    /// <summary>
    /// Under Mono, WMI (the version finder's service lookup) and ServiceController (the upgrader's
    /// status check) are not implemented, so the steps behind them are called as the program calls them.
    /// </summary>
    public class eSyncUpgraderTests
    {
        private static readonly Type Upgrader = typeof(eSyncVersionFinder).Assembly.GetType("setup.eSyncUpgrader");

        private static object Call(object target, Type type, string method, params object[] args)
        {
            return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).Invoke(target, args);
        }

        [Fact]
        public void OpenInterfaceClientMarksAnInstallOlderThan3X()
        {
            string folder = Path.Combine(Path.GetTempPath(), "esync-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                Assert.Equal(true, Call(null, typeof(eSyncVersionFinder), "DetermineIfeSyncInstalledIs3X", folder));
                string shell = Path.Combine(folder, "eSync//Open Interface Client//BRIVINO.OpenInterface.Client.Infrastructure.Shell.exe");
                Directory.CreateDirectory(Path.GetDirectoryName(shell));
                File.WriteAllText(shell, "");
                Assert.Equal(false, Call(null, typeof(eSyncVersionFinder), "DetermineIfeSyncInstalledIs3X", folder));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void PracticeTypeIsLookedUpAndChangedThroughTheLocalServer()
        {
            var server = new StandInServer("ROOT.PRACTICE7", new[] { "Pelnero 6.1", "Pelnero 6.2" });
            // the server listens until the runner ends: stopping Mono's net.tcp listener while its accept callback
            // runs throws on a pool thread and ends the runner
            DigitalHighwayStandIn.Program.Open(server, "net.tcp://localhost:8795/BRIVINO/DigitalHighway.svc");
            object upgrader = Activator.CreateInstance(Upgrader, "Pelnero", "6.2");
            var broker = new CommandBroker();
            // connected as UpgradeeSyncInstall connects it, short of the developer licence check
            // (left connected: closing a duplex client takes Mono a minute)
            typeof(CommandBroker).GetMethod("ConnectToDigitalHighway", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(broker, new[] { Call(upgrader, Upgrader, "CreateCommandBrokerConfiguration") });
            Upgrader.GetField("commandBroker", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(upgrader, broker);

            var parameters = (PracticeTypeModificationParameters)Call(upgrader, Upgrader, "GetPracticeTypeModificationParameters");
            Assert.Equal(2, parameters.PracticeTypeID);
            Assert.Contains("Successfully", (string)Call(upgrader, Upgrader, "ModifyPracticeType", parameters));

            object unknown = Activator.CreateInstance(Upgrader, "Pelnero", "9.9");
            Upgrader.GetField("commandBroker", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(unknown, broker);
            Assert.Null(Call(unknown, Upgrader, "GetPracticeTypeModificationParameters"));
        }
    }
}
