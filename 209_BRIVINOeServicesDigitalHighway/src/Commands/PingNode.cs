/*
 * Measures round trips to another node by sending a HeartBeat command through the broker PingCount
 * times and timing each reply. Each attempt adds one text line to a list, and the list is
 * XML-serialized into the Result of the returned response.
 */
using System;
using System.Collections;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.eServices.DigitalHighway.Utilities;


namespace BRIVINO.eServices.DigitalHighway.Commands
{
    internal class PingNode : ICommand
    {
        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            int endTick = 0;
            int startTick = 0;
            int latency = 0;
            // Receives exactly one entry per attempt, whether that attempt succeeded, failed or
            // threw.
            ArrayList pingStats = new ArrayList();

            PingParameters pingParameters = Serialization.XmlDeserialize<PingParameters>(parameters);

            CommandResponse commandResponse = new CommandResponse();
            commandResponse.Type = "PingNode";
            commandResponse.Status = CommandResponseStatus.Success;

            // With a PingCount of zero or less the loop does not run, and the response carries an
            // empty list with Success status.
            for (int counter = 0; counter < pingParameters.PingCount; counter++)
            {
                try
                {
                    // The timed span covers serializing the request, the broker round trip and
                    // parsing the reply, because endTick is read only after the reply is
                    // deserialized.
                    startTick = Environment.TickCount;
                    CommandRequest commandRequest = new CommandRequest();
                    commandRequest.Type = "BRIVINO.eServices.DigitalHighway.Commands.HeartBeat, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
                    commandRequest.TargetBrokerAddress = pingParameters.TargetMachine;
                    string remoteCommandResponse = broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(commandRequest));

                    CommandResponse remoteCommandResponseObj = Serialization.XmlDeserialize<CommandResponse>(remoteCommandResponse);
                    endTick = Environment.TickCount;

                    // A reply whose status is not Success is logged as a failure but leaves the
                    // overall status unchanged.
                    if (remoteCommandResponseObj.Status == CommandResponseStatus.Success)
                    {
                        latency = endTick - startTick;
                        Logger.Info("Ping Success: " + latency.ToString() + "ms");
                        pingStats.Add("Ping Node: " + pingParameters.TargetMachine + " [" + latency.ToString() + "ms]");
                    }
                    else
                    {
                        Logger.Warn("Ping Failure");
                        pingStats.Add("Ping Node: " + pingParameters.TargetMachine + " [FAILED]");
                    }
                }
                catch (Exception testException)
                {
                    // Any exception marks the whole response GeneralError while the loop goes on;
                    // for example, three pings where only the second throws give three entries and
                    // status GeneralError.
                    commandResponse.Status = CommandResponseStatus.GeneralError;
                    Logger.Error("Unable to ping target machine [" + pingParameters.TargetMachine + "]", testException);
                    pingStats.Add("Ping Node: " + pingParameters.TargetMachine + " [ERROR: " + testException.Message + "]");
                } // end catch ()
            } // end for()

            commandResponse.Result = Serialization.XmlSerialize<ArrayList>(pingStats);
            return Serialization.XmlSerialize<CommandResponse>(commandResponse);
        }
    }
}
