using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Eventing;
using BRIVINO.eServices.DigitalHighway.Streaming;

namespace BRIVINO.eServices.DigitalHighway.Interfaces
{
    /// <summary>
    /// A command the broker can run: parameters in, a serialized CommandResponse out.
    /// </summary>
    public interface ICommand
    {
        string Execute(string parameters, IBroker broker, string transactionId);
    }

    /// <summary>
    /// The broker as commands and clients see it (CommandBroker).
    /// </summary>
    public interface IBroker
    {
        string Id { get; }
        string Address { get; set; }
        string IdentifyingName { get; }
        string SubscriberAddresses { get; }
        List<CommandBrokerSubscription> Subscribers { get; }
        bool IsWindowsServiceInstall { get; }
        IServerCommunicator ServerCommunicator { get; }
        string ExecuteCommand(string command);
        void ExecuteEvent(string command);
        KeyValidationStatus ConnectToDigitalHighway(CommandBrokerConfiguration configuration, string developerLicenseKey);
        void DisconnectFromDigitalHighway();
    }

    /// <summary>
    /// The broker's link to its parent (CommandBrokerClient).
    /// </summary>
    public interface IServerCommunicator
    {
        DigitalHighwayConnectedState ConnectedState { get; }
        CommunicationState ServerCommunicationState { get; }
        bool HasParentEndpoint { get; }
        int CurrentAddressIndex { get; set; }
        void SubscribeToServer();
        void UnsubscribeToServer();
        string ExecuteSecureCommand(CommandRequest commandRequest);
        bool MoreParentsAvailable(int initialParentAddressIndex);
        int GetNextAddressIndex(int initialAddressIndex);
    }

    public interface IConnectionAgent
    {
        event EventHandler FindBetterParent;
        event EventHandler<EventArgs<ConnectionAgentState>> ConnectionAgentStateChanged;
        event EventHandler<EventArgs<string>> ConnectToBetterParent;
        void SetResponseTime(string brokerURL, string commandType, long responseTimeMilliseconds);
        void NewConnectionEstablished(string brokerURL);
    }

    public interface IConnectionEvaluator
    {
        long? AverageHeartBeatMilliseconds { get; }
        void Initialize();
        void SetResponseTime(string commandType, long responseTimeMilliseconds);
        bool IsLatencyFound();
    }

    public interface ILatencyEvaluator
    {
        string CommandType { get; }
        void Initialize(long acceptableDurationMilliseconds, TimeSpan relevantTimeSpan, double acceptableFrequency, double weightScaling, string commandType);
        double IsLatencyFound();
        double Average();
        void AddToKnowledgeBase(IKnowledgeBaseEntry entry);
    }

    public interface IKnowledgeBaseEntry
    {
        DateTime? Created { get; set; }
        long Milliseconds { get; set; }
    }

    public interface ITestParentConnection
    {
        event EventHandler<ParentConnectionArgs> TestCompleted;
        void Start(string endPointAddress, Type commandBroker);
    }

    public interface IStartupCommandSettings
    {
        List<Settings.Model.StartUpCommand> ListOfCommandsToRun { get; }
    }

    [ServiceContract]
    public interface IStreamService
    {
        [OperationContract]
        Stream GetStream(StreamInformation streamInformation);
    }

    /// <summary>
    /// The contract a gateway announces on the local network (GatewayDiscoveryServer).
    /// </summary>
    [ServiceContract]
    public interface IGatewayDiscovery
    {
        [OperationContract]
        string GetMachineName();
    }
}

namespace BRIVINO.eServices.DigitalHighway
{
    public interface ISettings
    {
        StorageType StorageType { get; }
        int SettingCount { get; }
        bool ContainsSetting(string key);
        string GetSetting(string key);
        void SetSetting(string key, string value);
        void LoadSettings();
        void SaveSettings();
    }
}
