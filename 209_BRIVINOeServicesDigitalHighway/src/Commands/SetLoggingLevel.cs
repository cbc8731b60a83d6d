/*
 * Executes a command that switches the root log4net logger to WARN, INFO or ERROR and returns an
 * XML-serialized CommandResponse describing the outcome. Execute matches the parameter
 * case-insensitively and hands the level to SetLevel, which changes the shared logger repository
 * for the whole process.
 */
using log4net.Core;
using log4net.Repository.Hierarchy;
using System;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Utilities;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class SetLoggingLevel : ICommand
    {
        public String Execute(String parameters, IBroker broker, string transactionId)
        {
            CommandResponse response = new CommandResponse();

            response.Type = GetType().ToString();
            // The success text is set up front and is only overwritten when the catch runs.
            response.Result = "SetLoggingLevel to " + parameters + " was successful.";
            try
            {
                // A null parameter throws here and is reported through the catch like an unknown
                // level; any other name, such as DEBUG, hits the default case.
                switch (parameters.ToUpper())
                {
                    case "WARN":
                        SetLevel(Level.Warn, parameters);
                        break;
                    case "INFO":
                        SetLevel(Level.Info, parameters);
                        break;
                    case "ERROR":
                        SetLevel(Level.Error, parameters);
                        break;
                    default:
                        throw new Exception("Error setting logging level: '" + parameters + "' is not a valid logging level");
                }
            }
            catch (Exception ex)
            {
                String errorMsg = "SetLoggingLevel command failed: " + ex.Message;
                Logging.Logger.Error(errorMsg);
                response.Result = errorMsg;
            }

            return Serialization.XmlSerialize<CommandResponse>(response);
        }

        private void SetLevel(Level level, String parameters)
        {
            Hierarchy myHierarchy = (Hierarchy)log4net.LogManager.GetLoggerRepository();
            myHierarchy.Root.Level = level;
            // Logged at Error so the confirmation is written whichever of the three levels was
            // just set.
            Logging.Logger.Error("Logging Level Updated: " + parameters);
        }
    }
}
