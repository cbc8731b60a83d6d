/*
 * Builds a parent-to-child map of the broker network. It asks the current broker for its
 * subscribers, then sends this same command to each subscriber, so every broker down the tree
 * answers for its own subtree. Execute collects the pairs into one list, and
 * GetSubscriberAddressessForChildren adds one child's edge and merges that child's reply. The
 * parameters string names an address to skip and is forwarded unchanged at every level. The list
 * goes back as XML inside a successful CommandResponse.
 */
using System;
using System.Collections.Generic;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Interfaces;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    class GetNetworkStructure : ICommand
    {
        #region ICommand Members

        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            // Order is depth-first: if A serves B and C, and B serves D, the list comes out as
            // A→B, B→D, A→C.
            var result = new List<IdentificationNode>();
            var allSubscriberAddresses = GetSubscriberAddressesFromCurrentBroker(broker);
            foreach(string subscriberAddress in allSubscriberAddresses)
            {
                GetSubscriberAddressessForChildren(parameters, broker, result, subscriberAddress);                
            }

            return Serialization.XmlSerialize<CommandResponse>(
                    new CommandResponse()
                    {
                        Status = CommandResponseStatus.Success,
                        Type = "GetNetworkStructure",
                        Result = Serialization.XmlSerialize<List<IdentificationNode>>(result)
                    });
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Records the edge broker→subscriber, then has the subscriber run this command itself and
        /// appends every node it returns. A subscriber equal to parameters gets neither an edge nor
        /// a request, and an exception from the child call is not caught here.
        /// </summary>
        private static void GetSubscriberAddressessForChildren(string parameters, IBroker broker, List<IdentificationNode> result, string subscriberAddress)
        {
            if (subscriberAddress != parameters)
            {
                var identificationNode = new IdentificationNode();

                identificationNode.ParentAddress = broker.Address;
                identificationNode.ChildAddress = subscriberAddress;

                result.Add(identificationNode);

                var commandRequest = new CommandRequest();
                commandRequest.TargetBrokerAddress = subscriberAddress;
                // Targeting the subscriber with this same command type is what makes the walk
                // recursive.
                commandRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.GetNetworkStructure, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
                commandRequest.Parameters = parameters;

                var networkStructureResult = broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(commandRequest));
                var commandResponse = Serialization.XmlDeserialize<CommandResponse>(networkStructureResult);
                var subNetworkStructure = Serialization.XmlDeserialize<List<IdentificationNode>>(commandResponse.Result);

                foreach (var node in subNetworkStructure) result.Add(node);
            }
        }

        private List<string> GetSubscriberAddressesFromCurrentBroker(IBroker broker)
        {
            var commandRequest = new CommandRequest();
            // No target address is set on this request, unlike the child requests, and its Result
            // is read as a list of address strings.
            commandRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.GetSubscriberAddresses, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";

            var result = broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(commandRequest));
            var commandResponse = Serialization.XmlDeserialize<CommandResponse>(result);
            var availableCommands = Serialization.XmlDeserialize<List<string>>(commandResponse.Result);
            return availableCommands;
        }

        #endregion
    }
}
