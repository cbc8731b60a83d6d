/*
 * Command that removes one entry from the command routing settings, treating the whole parameters
 * string as the command type to delete. The parameterless constructor, used when the command is
 * created by type name, leaves the injected manager null. In that case each call builds a
 * CommandRoutingListManager over CommandRoutingSettings.XML beside the entry assembly. The other
 * constructor lets tests supply a manager instead. The response carries only this command's type
 * name.
 */
using System;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Utilities;
using System.Reflection;
using System.IO;
using BRIVINO.eServices.DigitalHighway.Logging;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class DeleteCommandRoutingListItem : ICommand
    {
        private readonly CommandRoutingListManager cmdRoutingManager;

        public DeleteCommandRoutingListItem()
            : this(null)
        { }

        /// <summary>
        /// This Constructor is for Unit Testing ONLY since the UI can not provide an instance to this command.
        /// </summary>
        /// <param name="cmdRoutingManager"></param>
        public DeleteCommandRoutingListItem(CommandRoutingListManager cmdRoutingManager)
        {
            this.cmdRoutingManager = cmdRoutingManager;
        }

        #region ICommand Members

        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            // Any exception from the deletion propagates out of Execute; no error response is
            // built here.
            DeleteItem(parameters);
            CommandResponse response = new CommandResponse();
            response.Type = this.GetType().ToString();
            return Serialization.XmlSerialize<CommandResponse>(response);
        }
        private void DeleteItem(string commandType)
        {
            CommandRoutingListManager crm;
            if (cmdRoutingManager == null)
            {
                string path;
                // GetEntryAssembly is null when the process was not started from a managed
                // executable, so the executing assembly's folder is used then.
                if (Assembly.GetEntryAssembly() != null)
                    path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\CommandRoutingSettings.XML";
                else
                    path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\CommandRoutingSettings.XML";
                Logger.Info("CommandRoutingSettings file being modified at the location: " + path);
                crm = new CommandRoutingListManager(path);
            }
            else
            {
                crm = cmdRoutingManager;
            }
            crm.DeleteCommandRouting(commandType);
            Logger.Info("The following command routing info was deleted: " + commandType);
        }
        #endregion
    }
}
