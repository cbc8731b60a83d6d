/*
 * Command that returns the broker's current subscribers. The list is serialized to XML first, and
 * that XML string becomes Result of the outer serialized CommandResponse. A reader therefore
 * deserializes twice: first the response, then Result as a List of CommandBrokerSubscription.
 */
using System;
using System.Collections.Generic;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Brokering;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class GetSubscriberList : ICommand
    {
        #region ICommand Members
        /// <returns>CommandResponse.Result is a List of CommandBrokerSubscription</returns>
        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            return  Serialization.XmlSerialize<CommandResponse>( new CommandResponse()
                                                                 {   Type = this.GetType().ToString(), 
                                                                     Result = Serialization.XmlSerialize<List<CommandBrokerSubscription>>(broker.Subscribers)
                                                                 });
        }
        #endregion
    }
}
