using System.IO;
using System.Reflection;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.eServices.DigitalHighway.Settings.Model;
using BRIVINO.eServices.DigitalHighway.Utilities;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    /// <summary>
    /// Command instance to update the command routing XML file.  
    /// </summary>
    /// <returns>A serialized command response.</returns>
    /// <see cref="CommandResponse"/>
    public class AddUpdateCommandRoutingListItem : ICommand
    {
        private readonly CommandRoutingListManager cmdRoutingManager;

        public AddUpdateCommandRoutingListItem()
            : this((CommandRoutingListManager)null)
        {}

        public AddUpdateCommandRoutingListItem(CommandRoutingListManager cmdRoutingManager)
        {
            this.cmdRoutingManager = cmdRoutingManager;
        }

        /// <summary>
        /// Runs the command to update the command routing.
        /// </summary>
        /// <param name="parameters">The updated command routing item in xml.</param>
        /// <param name="broker">The broker that is executing the command.</param>
        /// <param name="transactionId">The command transaction id.</param>
        /// <returns>A serialized command response.</returns>
        /// <see cref="CommandResponse"/>
        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            AddUpdateItem(Serialization.XmlDeserialize<CommandRoutingNode>(parameters));

            // Command router deserializes and interprets the address provided in the Command Request, which gets
            // routed to the specific hospital, so technically this serialization just gets read by
            // the hospital's command broker.
            return Serialization.XmlSerialize(new CommandResponse() { Type = GetType().ToString() });
        }

        /// <summary>
        /// Adds the new commanding routing node or updates it if it exists in the command routing settings.
        /// </summary>
        /// <param name="commandRoutingNode">The command routing settings item.</param>
        private void AddUpdateItem(CommandRoutingNode commandRoutingNode)
        {
            CommandRoutingListManager tmpCommandListManager;

            if (cmdRoutingManager == null)
            {
                // falls back to the executing assembly's folder when there is no entry assembly (e.g. unit tests)
                string pathToCommandRoutingSettings = (Assembly.GetEntryAssembly() != null) ? Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\CommandRoutingSettings.XML" : Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\CommandRoutingSettings.XML";

                Logger.Info("CommandRoutingSettings file being modified at the location: " + pathToCommandRoutingSettings);
                tmpCommandListManager = new CommandRoutingListManager(pathToCommandRoutingSettings);
            }
            else
            {
                tmpCommandListManager = cmdRoutingManager;
            }
                
            // we add or update the command routing node based on it's command type.  The target address should always be specific to 
            // the hospital being updated.
            tmpCommandListManager.AddCommandRouting(commandRoutingNode.CommandType, commandRoutingNode.TargetBrokerAddress);

            Logger.Info("The following command routing info changes were made: " + commandRoutingNode.ToString());
        }
    }
}
