// Stand-in for the "Digital Highway Server" Windows service: the practice's broker, with the
// Digital Highway above it. A server that commands other machines is not rebuilt; this one hosts
// the contract of BRIVINO.eServices.DigitalHighway (IBrokerService) on loopback net.tcp, takes
// subscriptions, keeps the practice type that it is told for each practice and answers it back.
// Developer licences are always refused. Any other command is answered as unknown here.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using BRIVINO.eServices.DigitalHighway;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Utilities;

namespace DigitalHighwayStandIn
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class StandInServer : IBrokerService
    {
        private readonly CommandBrokerSecurity security = new CommandBrokerSecurity();
        private readonly Dictionary<string, IBrokerServiceCallback> subscribers = new Dictionary<string, IBrokerServiceCallback>();
        private readonly List<string> practiceTypes;
        private readonly Dictionary<int, int> practiceTypeOfPractice = new Dictionary<int, int>();

        /// <summary>Address of this broker: root.practice broker ID.</summary>
        public string Address { get; private set; }

        /// <summary>The practice this broker serves (its ID is the practice ID, counted from 1).</summary>
        public string BrokerId { get { return Address.Substring(Address.LastIndexOf('.') + 1); } }

        /// <param name="practiceTypes">The practice type names the highway knows; IDs count from 1.</param>
        public StandInServer(string address, IEnumerable<string> practiceTypes)
        {
            Address = address;
            this.practiceTypes = new List<string>(practiceTypes);
        }

        public string SubscribeForCommandEvents(string id, string identifyingName, string authenticationToken)
        {
            if (!security.ValidAuthenticationToken(authenticationToken))
                throw new FaultException("Invalid authentication token provided.");
            lock (subscribers)
                subscribers[id] = OperationContext.Current.GetCallbackChannel<IBrokerServiceCallback>();
            Console.WriteLine("subscribed: " + id + " (" + identifyingName + ")");
            return Address + "." + id;
        }

        public void UnsubscribeForCommandEvents(string id)
        {
            lock (subscribers)
                subscribers.Remove(id);
            Console.WriteLine("unsubscribed: " + id);
        }

        public string ExecuteSecureCommand(string command)
        {
            return security.EncryptCommandRequest(Execute(Serialization.XmlDeserialize<CommandRequest>(security.DecryptCommandRequest(command))));
        }

        /// <summary>
        /// Runs one command request and returns the serialized CommandResponse.
        /// </summary>
        public string Execute(CommandRequest request)
        {
            string typeName = request.Type.Split(',')[0].Trim();
            Console.WriteLine("command: " + typeName + " for [" + request.TargetBrokerAddress + "] " + request.Parameters);
            var response = new CommandResponse { Type = request.Type, TransactionId = request.TransactionId };
            try
            {
                switch (typeName)
                {
                    case "BRIVINO.eServices.DigitalHighway.DeveloperLicenses.AuthenticateLicense":
                        response.Result = "INVALID";
                        break;
                    case "BRIVINO.eServices.DigitalHighway.RootNode.GetPracticeTypeModificationParameters":
                        response.Result = Serialization.XmlSerialize(LookUp(Serialization.XmlDeserialize<PracticeTypeModificationLookupParameters>(request.Parameters)));
                        break;
                    case "BRIVINO.eServices.DigitalHighway.RootNode.ModifyPracticeType":
                        response.Result = Modify(Serialization.XmlDeserialize<PracticeTypeModificationParameters>(request.Parameters));
                        break;
                    default:
                        response.Status = CommandResponseStatus.GeneralError;
                        response.Result = "Command Execution Error: Command [" + request.Type + "] did not exist on Target Broker [" + Address + "]";
                        break;
                }
            }
            catch (Exception ex)
            {
                response.Status = CommandResponseStatus.GeneralError;
                response.Result = ex.Message;
            }
            Console.WriteLine("  -> " + response.Status + ": " + response.Result);
            return Serialization.XmlSerialize(response);
        }

        private PracticeTypeModificationParameters LookUp(PracticeTypeModificationLookupParameters lookup)
        {
            if (lookup.BrokerID != BrokerId)
                throw new ArgumentException("No practice is registered for broker " + lookup.BrokerID + ".");
            int typeIndex = practiceTypes.IndexOf(lookup.PracticeTypeName);
            if (typeIndex < 0)
                throw new ArgumentException("No practice type is named '" + lookup.PracticeTypeName + "'.");
            return new PracticeTypeModificationParameters { PracticeID = 1, PracticeTypeID = typeIndex + 1, InstallDefaultPlugins = true };
        }

        private string Modify(PracticeTypeModificationParameters parameters)
        {
            if (parameters.PracticeID != 1)
                throw new ArgumentException("No practice has the ID " + parameters.PracticeID + ".");
            if (parameters.PracticeTypeID < 1 || parameters.PracticeTypeID > practiceTypes.Count)
                throw new ArgumentException("No practice type has the ID " + parameters.PracticeTypeID + ".");
            lock (practiceTypeOfPractice)
                practiceTypeOfPractice[parameters.PracticeID] = parameters.PracticeTypeID;
            return "Successfully changed practice " + parameters.PracticeID + " to practice type " + parameters.PracticeTypeID +
                   " (" + practiceTypes[parameters.PracticeTypeID - 1] + ")" + (parameters.InstallDefaultPlugins ? " with its default plug-ins." : ".");
        }
    }
}
