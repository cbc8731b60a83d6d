using System.ServiceModel;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
public class BrokerServiceClient : System.ServiceModel.DuplexClientBase<IBrokerService>, IBrokerService
{
	public BrokerServiceClient(InstanceContext callbackInstance):
		base(callbackInstance)
	{
	}

	public BrokerServiceClient(InstanceContext callbackInstance, string endpointConfigurationName):
		base(callbackInstance, endpointConfigurationName)
	{
	}

	public BrokerServiceClient(InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress):
		base(callbackInstance, endpointConfigurationName, remoteAddress)
	{
	}

	public BrokerServiceClient(InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress):
		base(callbackInstance, endpointConfigurationName, remoteAddress)
	{
	}

	public BrokerServiceClient(InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress):
		base(callbackInstance, binding, remoteAddress)
	{
	}

	#region IBrokerService Members

	public string SubscribeForCommandEvents(string id, string identifyingName, string authenticationToken)
	{
		return this.Channel.SubscribeForCommandEvents(id, identifyingName, authenticationToken);
	}

	public void UnsubscribeForCommandEvents(string id)
	{
		this.Channel.UnsubscribeForCommandEvents(id);
	}

	public string ExecuteSecureCommand(string command)
	{
		return this.Channel.ExecuteSecureCommand(command);
	}

	#endregion
}
