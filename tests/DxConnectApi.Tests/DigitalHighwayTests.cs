using System;
using System.Reflection;
using System.ServiceModel;
using DigitalHighwayStandIn;
using Xunit;

namespace DxConnectApi.Tests
{
    /// <summary>
    /// 214's commands over the Digital Highway (eligibility, text messages, the PowerPay uninstall) go through a broker
    /// that connects to the local Digital Highway Server (stubs/DigitalHighwayStandIn, on 214's own address) with 214's
    /// licence key; the server refuses every licence, so they stop there.
    /// </summary>
    public class DigitalHighwayTests
    {
        // The server listens until the runner ends: stopping Mono's net.tcp listener while its accept callback runs
        // throws on a pool thread and ends the runner.
        private readonly ServiceHost server = Program.Open(new StandInServer("ROOT.PRACTICE1", new[] { "Pelnero 6.2" }), "net.tcp://localhost:808/BRIVINO/DigitalHighway.svc");

        /// <summary>
        /// Connects 214's broker in a domain of its own: Mono's configuration of this domain may have lost the client
        /// endpoint (the host's, in the test's config) once a SOAP client read its section (the questionnaire tests).
        /// </summary>
        public class Broker : MarshalByRefObject
        {
            public string Connect()
            {
                Type commands = typeof(Manager).Assembly.GetType("DxConnectApi.DigitalHighway.DigitalHighwayCommands", true);
                object dh = Activator.CreateInstance(commands, true);
                commands.GetMethod("InitializeBroker", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dh, null);
                return commands.GetProperty("BrokerStatus").GetValue(dh).ToString();
            }
        }

        [Fact]
        public void TheLicenceIsRefusedSoNoCommandIsSent()
        {
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
            AppDomain domain = AppDomain.CreateDomain("broker", null, setup);
            var broker = (Broker)domain.CreateInstanceAndUnwrap(typeof(Broker).Assembly.FullName, typeof(Broker).FullName);
            // (one connection only: Mono takes about a minute to close the refused duplex client)
            Assert.Equal("Invalid", broker.Connect());
        }
    }
}
