using System;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Brokering;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class RemoveFromGAC : ICommand
    {
        /// <summary>
        /// Removes the assembly from the local machines GAC
        /// </summary>
        /// <param name="parameters">The assembly name to remove from the GACs</param>
        /// <param name="broker">The broker used to execute related commands to
        ///                      accomplish this command</param>
        /// <param name="transactionId">The transactionId of the command to use
        ///                             when responding</param>
        /// <returns>Serialized CommandResponse object</returns>
        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            // Create result
            CommandResponse result = new CommandResponse();
            result.Type = GetType().ToString();
            result.TransactionId = transactionId;

            try
            {
                AssemblyInstaller.RemoveFromGAC(parameters);
            }
            catch (Exception e)
            {
                result.Result = e.Message;
                result.Status = CommandResponseStatus.GeneralError;
            }

            // Serialize the result object
            return Serialization.XmlSerialize<CommandResponse>(result);

        }
    }
}
