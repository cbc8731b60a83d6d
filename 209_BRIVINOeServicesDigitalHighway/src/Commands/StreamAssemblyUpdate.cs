using System;
using System.IO;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Streaming;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class StreamAssemblyUpdate : ICommand
    {
        /// <summary>Implements the ICommand interface used to
        ///          execute logic associated with this command</summary>
        /// <param name="parameters">The fully qualified assembly name to send</param>
        /// <param name="broker">The broker used to execute related commands to
        ///                      accomplish this command</param>
        /// <param name="transactionId">The transactionId of the command to use
        ///                             when responding</param>
        /// <returns>Serialized CommandResponse object</returns>
        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            PushUpdateParameters updateParameters = Serialization.XmlDeserialize<PushUpdateParameters>(parameters);

            // Call StreamFile to stream and initiate install process
            string transferResult = StreamFile(broker, updateParameters, transactionId);

            // Validate that the stream request succeeded
            CommandResponse transferResponse = Serialization.XmlDeserialize<CommandResponse>(transferResult);
            if (transferResponse.Status != CommandResponseStatus.Success)
                return transferResult;

            // Return success
            return Serialization.XmlSerialize<CommandResponse>(
                    new CommandResponse { Type = GetType().ToString(), Status = CommandResponseStatus.Success });
        }

        private string StreamFile(IBroker broker, PushUpdateParameters updateParameters, string transactionId)
        {
            // Package up the streaming command
            // This is what will get intercepted at the destination to actually complete the update
            CommandRequest cmdRequest = new CommandRequest();

            // Set the command type
            cmdRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.GetFileStream, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";

            // Create the stream information to be sent with the command
            StreamInformation streamInfo = new StreamInformation();

            // URL is used by client to determine what channel to open
            streamInfo.URL = updateParameters.StreamURL;

            // VirtualFilePath is the path to the file on the client machine
            streamInfo.VirtualFilePath = updateParameters.UpdateFile;

            // The file progress address tells who to send progress notifications to
            streamInfo.ProgressNotificationAddress = broker.Address;

            // Size in bytes is used for calculations to determine progress on the client side
            streamInfo.StreamSize = new FileInfo(updateParameters.UpdateFile).Length;

            // Set the handlining instructions
            // These are the command to execute once the update has arrived and been streamed successfully
            CommandRequest request = new CommandRequest();
            request.Type = "BRIVINO.eServices.DigitalHighway.Commands.RouteStreamedAssemblyUpdate, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
            streamInfo.HandlingInstructions = Serialization.XmlSerialize<CommandRequest>(request);

            // Set the parameters for the command from the stream info object
            cmdRequest.Parameters = Serialization.XmlSerialize<StreamInformation>(streamInfo);

            // Target the destination address (where to send it to)
            cmdRequest.TargetBrokerAddress = updateParameters.DestinationAddress;

            // Carry the transaction from the original request (used to inject the command response)
            cmdRequest.TransactionId = transactionId;

            // Send the request
            return broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(cmdRequest));
        }
    }
}
