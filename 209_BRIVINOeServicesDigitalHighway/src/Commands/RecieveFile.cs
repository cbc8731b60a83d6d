/*
 * Command that rebuilds a file sent in pieces and then hands it to another command. Each call with
 * state Incomplete appends its bytes to a file named by FileId in the temp folder. A call with
 * state Complete checks that this file exists, reads a CommandRequest from HandlingInstructions,
 * points that request's RouteUpdateParameters at the assembled file, and runs it through the
 * broker, returning the broker's response unchanged. Chunks are appended in arrival order, so
 * senders must send them in sequence and finish with Complete.
 */
using System;
using System.Linq;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Brokering;
using System.Xml.XPath;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using System.IO;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class RecieveFile : ICommand
    {
        #region ICommand Members

        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            // Sets the process-wide current directory to the temp folder; the path below is built
            // from Environment.CurrentDirectory, so this must run first.
            SetupEnvironment();

            RecieveFileParameters rfp = Serialization.XmlDeserialize<RecieveFileParameters>(parameters);

            string filePath = Path.Combine(Environment.CurrentDirectory, rfp.FileId.ToString());

            switch (rfp.Transfer)
            {
                case FileState.Incomplete:
                    // Append creates the file on the first chunk and extends it afterwards: chunks
                    // of 4, 4 and 2 bytes leave a 10-byte file.
                    using (FileStream fs = new FileStream(filePath, FileMode.Append))
                    {
                        fs.Write(rfp.FileData, 0, rfp.FileData.Length);
                    }
                    break;
                case FileState.Complete:
                    if (File.Exists(filePath) == false)
                        throw new FileNotFoundException("Could not find file '" + filePath + "'.");

                    CommandRequest request = Serialization.XmlDeserialize<CommandRequest>(rfp.HandlingInstructions);
                    RouteUpdateParameters rup = new RouteUpdateParameters();
                    // An empty Parameters string keeps a fresh RouteUpdateParameters, so only
                    // RoutingSourceFolder is set on it.
                    if (request.Parameters != string.Empty)
                        rup = Serialization.XmlDeserialize<RouteUpdateParameters>(request.Parameters);

                    rup.RoutingSourceFolder = filePath;
                    request.Parameters = Serialization.XmlSerialize<RouteUpdateParameters>(rup);

                    return broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(request));

                default:
                    return Serialization.XmlSerialize<CommandResponse>(new CommandResponse()
                    {
                        Status = CommandResponseStatus.GeneralError,
                        Type = GetType().ToString(),
                        Result = "The transfer file state (" + rfp.Transfer + ") is not supported."
                    });
            }

            return Serialization.XmlSerialize<CommandResponse>(new CommandResponse() { Status = CommandResponseStatus.Success, Type = GetType().ToString() });
        }
        #endregion

        private static void SetupEnvironment()
        {
            Environment.CurrentDirectory = Path.GetTempPath();
        }
    }
}
