/*
 * Serves as the WCF callback object that a parent broker calls on this broker. Pushed command
 * strings are raised as OnCommandEvent, direct command calls go to the local CommandBroker, and a
 * refresh request makes the broker reconnect using its own Configuration. The callback behavior
 * lets WCF run these calls concurrently and off any synchronization context.
 */
using System;
using System.ServiceModel;
using BRIVINO.eServices.DigitalHighway.Eventing;
using BRIVINO.eServices.DigitalHighway.Interfaces;

namespace BRIVINO.eServices.DigitalHighway.Brokering
{
    /// <summary>
    /// Receives command events from the command broker server and routes them internally.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class CallbackHandler : IBrokerServiceCallback
    {

        #region Fields (1)

        private CommandBroker commandBroker = null;

        public CallbackHandler(CommandBroker commandBroker)
        {
            this.commandBroker = commandBroker;
        }

        #endregion Fields

        #region Events (1)

        public event EventHandler<CommandEventArgs> OnCommandEvent;

        #endregion Events

        #region Methods (3)

        public void CommandEvent(string command)
        {
            // With no subscriber attached, the pushed command is dropped.
            if (OnCommandEvent != null)
                OnCommandEvent(this, new CommandEventArgs(command));
        }

        public string ExecuteCommandOnClient(string command)
        {
            return commandBroker.ExecuteSecureCommand(command);
        }

        public void RefreshConnection()
        {
             commandBroker.ConnectToDigitalHighway(commandBroker.Configuration);
        }

        #endregion Methods
    }
}
