using System;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using BRIVINO.Common;
using BRIVINO.eServices.DigitalHighway;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Settings.Model;
using BRIVINO.eServices.DigitalHighway.Utilities;
using DigitalHighwayStandIn;
using Xunit;

namespace BRIVINO.eServices.DigitalHighway.Tests
{
    public class CommandBrokerTests : IDisposable
    {
        private const string Url = "net.tcp://localhost:8796/BRIVINO/DigitalHighway.svc";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "dh-" + Guid.NewGuid().ToString("N"));

        public CommandBrokerTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        // The parent broker listens until the runner ends: stopping Mono's net.tcp listener while its accept
        // callback runs throws on a pool thread and ends the runner.
        private static readonly Lazy<ServiceHost> Parent = new Lazy<ServiceHost>(() =>
            DigitalHighwayStandIn.Program.Open(new StandInServer("ROOT.PRACTICE1", new[] { "Pelnero 6.2" }), Url));


        private static CommandBrokerConfiguration Configuration(string folder)
        {
            var configuration = new CommandBrokerConfiguration { Id = "CHILD" + Guid.NewGuid().ToString("N"), AvailableCommandsDirectory = folder };
            configuration.ClientEndpointAddresses.Add(Url);
            return configuration;
        }

        private static string Run(CommandBroker broker, string type, string parameters, string target = "")
        {
            var request = new CommandRequest { Type = type, Parameters = parameters, TargetBrokerAddress = target };
            return broker.ExecuteCommand(Serialization.XmlSerialize(request));
        }

        [Fact]
        public void RefusedLicenceDisconnectsAndCommandsRouteUpEncryptedOnceConnected()
        {
            Assert.Equal(CommunicationState.Opened, Parent.Value.State);
            var broker = new CommandBroker();
            var configuration = Configuration(folder);
            Assert.Equal(KeyValidationStatus.Invalid, broker.ConnectToDigitalHighway(configuration, DigitalHighwayConstants.DIGITAL_HIGHWAY_DEVELOPER_LICENSE_KEY));
            Assert.Equal(DigitalHighwayConnectedState.Disconnected, broker.ServerCommunicator.ConnectedState);

            // behind the licence check: connect as ConnectToDigitalHighway does before it validates
            // (left connected: closing a duplex client takes Mono a minute)
            typeof(CommandBroker).GetMethod("ConnectToDigitalHighway", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(broker, new object[] { configuration });
            Assert.Equal("ROOT.PRACTICE1." + configuration.Id, broker.Address);
            var lookup = new PracticeTypeModificationLookupParameters { BrokerID = "PRACTICE1", PracticeTypeName = "Pelnero 6.2" };
            var response = Serialization.XmlDeserialize<CommandResponse>(Run(broker,
                "BRIVINO.eServices.DigitalHighway.RootNode.GetPracticeTypeModificationParameters, BRIVINO.eServices.DigitalHighway.RootNode", Serialization.XmlSerialize(lookup)));
            Assert.Equal(CommandResponseStatus.Success, response.Status);
            Assert.Equal(1, Serialization.XmlDeserialize<PracticeTypeModificationParameters>(response.Result).PracticeTypeID);

            // a command that no broker up the line knows comes back as the parent's error
            response = Serialization.XmlDeserialize<CommandResponse>(Run(broker, "No.Such.Command, Nowhere", ""));
            Assert.Equal(CommandResponseStatus.GeneralError, response.Status);
        }

        [Fact]
        public void UnsignedCommandsAreNotRunLocally()
        {
            var broker = new CommandBroker();
            broker.Address = broker.Id;
            string type = typeof(GetMachineName).AssemblyQualifiedName;
            var response = Serialization.XmlDeserialize<CommandResponse>(Run(broker, type, "", broker.Address));
            Assert.Equal(CommandResponseStatus.GeneralError, response.Status);
            Assert.Contains("did not exist on Target Broker", response.Result);
        }

        [Fact]
        public void RootNodeListThatCannotBeHadIsReportedAsAnError()
        {
            var broker = new CommandBroker();
            broker.Address = broker.Id;
            var response = Serialization.XmlDeserialize<CommandResponse>(new UpdateListOfRootNodes().Execute("", broker, "t"));
            Assert.Equal(CommandResponseStatus.GeneralError, response.Status);
        }

        [Fact]
        public void PackagedFilesUnpackAsTheyWere()
        {
            string input = Directory.CreateDirectory(Path.Combine(folder, "in", "sub")).Parent.FullName;
            File.WriteAllText(Path.Combine(input, "sub", "a.txt"), "update");
            string zip = Path.Combine(folder, "update.zip");
            new PackageFiles().Execute(Serialization.XmlSerialize(new PackagingParameters { Input = input, Output = zip }), null, "t");
            string output = Path.Combine(folder, "out");
            new UnpackageFiles().Execute(Serialization.XmlSerialize(new PackagingParameters { Input = zip, Output = output }), null, "t");
            Assert.Equal("update", File.ReadAllText(Path.Combine(output, "sub", "a.txt")));

            var missing = Assert.Throws<Exception>(() => new UnpackageFiles().Execute(Serialization.XmlSerialize(new PackagingParameters { Input = zip + ".none", Output = output }), null, "t"));
            Assert.Contains("could not be found", missing.Message);
        }

        [Theory]
        [InlineData(typeof(RouteStreamedAssemblyUpdate))]
        [InlineData(typeof(RouteAssemblyUpdate))]
        [InlineData(typeof(RouteExeUpdate))]
        [InlineData(typeof(RouteMSIUpdate))]
        public void UpdateFromOutsideTheTempFolderIsNotInstalled(Type command)
        {
            var broker = new CommandBroker();
            broker.Address = broker.Id;
            string file = typeof(CommandBrokerTests).Assembly.Location;
            var parameters = Serialization.XmlSerialize(new RouteUpdateParameters { RoutingSourceFolder = file });
            Assert.Throws<UnauthorizedAccessException>(() => ((ICommand)Activator.CreateInstance(command)).Execute(parameters, broker, "t"));
        }

        [Fact]
        public void SavedNotificationSettingsAreReadBack()
        {
            var settings = new[] { new NotificationSetting { NotificationKey = "EOB", NotificationValue = true } };
            new SaveNotificationSettings().Execute(Serialization.XmlSerialize(new System.Collections.Generic.List<NotificationSetting>(settings)), null, "t");
            var response = Serialization.XmlDeserialize<CommandResponse>(new GetNotificationSettings().Execute("", null, "t"));
            var read = Serialization.XmlDeserialize<System.Collections.Generic.List<NotificationSetting>>(response.Result);
            Assert.True(read.Exists(s => s.NotificationKey == "EOB" && s.NotificationValue));
        }

        [Fact]
        public void LoggingLevelIsSetAndUnknownLevelsRefused()
        {
            var hierarchy = (log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository();
            new SetLoggingLevel().Execute("warn", null, "t");
            Assert.Equal(log4net.Core.Level.Warn, hierarchy.Root.Level);
            var response = Serialization.XmlDeserialize<CommandResponse>(new SetLoggingLevel().Execute("LOUD", null, "t"));
            Assert.Contains("not a valid logging level", response.Result);
            Assert.Equal(log4net.Core.Level.Warn, hierarchy.Root.Level);
        }
    }
}
