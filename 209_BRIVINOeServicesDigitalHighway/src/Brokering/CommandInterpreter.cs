/*
 * Turns a CommandRequest into a runnable command and runs it against a broker. InitializeCommand
 * must be called first. It stores the request, checks its Type against the CommandListManager,
 * loads that type by name, requires its assembly to carry a public key token, and attaches a new
 * instance. ExecuteCommandRequest then runs the stored request, through LegacyManager when that
 * manager reports legacy support is needed. Any failure during execution becomes a serialized
 * error CommandResponse instead of an exception.
 */
using System;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using System.Xml.Serialization;
using BRIVINO.eServices.DigitalHighway.Exceptions;
using System.Reflection;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Logging;
using BRIVINO.eServices.DigitalHighway.Legacy;

namespace BRIVINO.eServices.DigitalHighway.Brokering
{
    public class CommandInterpreter
    {
        private CommandRequest activeCommandRequest;
        public CommandRequest ActiveCommandRequest
        {
            get { return activeCommandRequest; }
        }
        private CommandListManager commands;

        public CommandInterpreter(CommandListManager commands)
        {
            this.commands = commands;

            legacyManager = new LegacyManager();
        }

        public void InitializeCommand(CommandRequest commandRequest)
        {
            try
            {
                // Stored before any check, so ActiveCommandRequest holds this request even when
                // initialization then throws.
                activeCommandRequest = commandRequest;
                if (commands.CommandExists(activeCommandRequest.Type))
                {
                    // Type.GetType returns null for a name it cannot resolve; that null then makes
                    // Assembly.GetAssembly throw, which the catch below wraps like any other
                    // failure.
                    Type commandType = Type.GetType(activeCommandRequest.Type);
                    VerifySignedAssembly(commandType);
                    // Activator.CreateInstance needs a public parameterless constructor on the
                    // command type.
                    activeCommandRequest.Command = (ICommand)Activator.CreateInstance(commandType);
                }
                else
                {
                    string msg = "Command does not exist in the current context: " + commandRequest.Type;                                                           
                    Logging.Logger.Error(msg);

                    throw new Exception(msg);
                }
            }
            catch (Exception ex)
            {
                // This also catches the exception thrown above for an unknown command, so callers
                // always see this generic message, with the real cause kept as InnerException.
                string msg = "Command Request failed to be initialized.";
                Logging.Logger.Error(msg + " [" + ex.Message + "]");
                throw new Exception(msg, ex);
            }
        }

        private void VerifySignedAssembly(Type commandType)
        {
            Assembly assembly = Assembly.GetAssembly(commandType);
            // An assembly without a strong name yields an empty token array, so length zero means
            // it is unsigned.
            if (assembly.GetName().GetPublicKeyToken().Length <= 0)
                throw new Exception("Cannot Run Unsigned Assembly.");
        }

        private LegacyManager legacyManager;

        public string ExecuteCommandRequest(IBroker broker)
        {
            string result = string.Empty;
            try
            {
                if (legacyManager.LegacySupportNeeded(broker, activeCommandRequest))
                    result = legacyManager.ExecuteWithLegacySupport(broker, activeCommandRequest);
                else
                    result = activeCommandRequest.Execute(broker);

            }
            catch (Exception ex)
            {
                Logger.Error("The following command had an unhandled exception while executing the command locally: " 
                                + (activeCommandRequest == null ? "NULL" : activeCommandRequest.Type), ex);

                // Failures are reported in-band: the caller gets the same XML shape as a normal
                // response, with Status GeneralError and the exception message in Result.
                CommandResponse cr = new CommandResponse();
                if (activeCommandRequest != null)
                {
                    cr.Type = activeCommandRequest.Type;
                }
                cr.Result = "Error executing the specified command: " + ex.Message;
                cr.Status = CommandResponseStatus.GeneralError;
                result = Utilities.Serialization.XmlSerialize<CommandResponse>(cr);
            }

            return result;
        }
    }
}
