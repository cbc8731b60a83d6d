/*
 * Answers whether the command type passed as parameters has an entry in the routing settings file.
 * It replies with a serialized CommandResponse whose Result is the text TRUE or FALSE. The file is
 * read from beside the entry assembly, or from beside this assembly when there is no entry
 * assembly.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using System.Reflection;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class CommandRoutingListItemExists : ICommand
    {

        #region ICommand Members

        public string Execute(string parameters, IBroker broker, string transactionId)
        {
           bool success = ItemExists(parameters);


           // Lets build a response to let the caller know what was done...
           CommandResponse response = new CommandResponse();
           response.Type = this.GetType().ToString();
           // Status keeps its default of Success, so a FALSE answer is still a successful response
           // and callers must read Result.
           response.Result = success ? "TRUE" : "FALSE";

           return Serialization.XmlSerialize<CommandResponse>(response);

        }

        /// <summary>
        /// Check the items in the collection
        /// </summary>
        /// <param name="commandType"></param>
        /// <returns></returns>
        private bool ItemExists(string commandType)
        {

            string commandRoutingFile;
            // GetEntryAssembly returns null when called from unmanaged code, which is why the
            // executing assembly's folder is the fallback.
            if (Assembly.GetEntryAssembly() != null)
                commandRoutingFile = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\CommandRoutingSettings.XML";
            else
                commandRoutingFile = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\CommandRoutingSettings.XML";
            CommandRoutingListManager manager = new CommandRoutingListManager(commandRoutingFile);
            // Check for the command is there...
            bool isCommand = manager.CommandRoutingExists(commandType);

            return isCommand;

        }



        #endregion
    }
}
