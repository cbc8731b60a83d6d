using System;
using System.Collections.Generic;

using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Queues;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
namespace BRIVINO.eServices.DigitalHighway.Commands
{
	public class HeartBeat : Interfaces.ICommand
	{
		#region ICommand Members
		public string Execute(string parameters, Interfaces.IBroker broker, string transactionId)
		{
			CommandResponse response = new CommandResponse();
			response.Status = CommandResponseStatus.Success;
			response.Type = this.GetType().ToString();
			
			HeartBeatResponse heartBeatResponse = new HeartBeatResponse();
			heartBeatResponse.Registered = this.CheckRegistration(parameters, broker.Subscribers);
			response.Result = Utilities.Serialization.XmlSerialize<HeartBeatResponse>(heartBeatResponse);
			return Utilities.Serialization.XmlSerialize<CommandResponse>(response);
		}

		private bool CheckRegistration(string parameters, List<CommandBrokerSubscription> SubscriptionList)
		{
			// registration is done via an identifying string called a clientID 
			// this is typically a GUID.  The clientID is unique for this specific client
			// on each specific machhine
			bool isRegistered = false;
			foreach (CommandBrokerSubscription subscription in SubscriptionList)
			{
				// parameters is the clientID provided by the client
				if (subscription.Id == parameters)
				{
					isRegistered = true;
					break;
				}
			}
			return isRegistered;
		}
		#endregion
	}
}
