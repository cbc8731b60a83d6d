using System.ServiceModel;

// The Digital Highway's WCF contract, as the generated client (BrokerServiceClient) and the
// CommandBroker service name it: duplex, so a parent can push events and commands to a child.
[ServiceContract(CallbackContract = typeof(IBrokerServiceCallback), SessionMode = SessionMode.Required)]
public interface IBrokerService
{
    [OperationContract]
    string SubscribeForCommandEvents(string id, string identifyingName, string authenticationToken);

    [OperationContract]
    void UnsubscribeForCommandEvents(string id);

    [OperationContract]
    string ExecuteSecureCommand(string command);
}

/// <summary>
/// What a parent broker calls back on a subscribed child (CallbackHandler).
/// </summary>
public interface IBrokerServiceCallback
{
    [OperationContract(IsOneWay = true)]
    void CommandEvent(string command);

    [OperationContract]
    string ExecuteCommandOnClient(string command);

    [OperationContract(IsOneWay = true)]
    void RefreshConnection();
}
