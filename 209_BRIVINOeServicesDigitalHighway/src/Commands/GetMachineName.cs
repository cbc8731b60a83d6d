/*
 * Returns the local computer's name from SystemInformation.ComputerName in the Result of a
 * serialized CommandResponse tagged with the caller's transaction id; the parameters and broker
 * are not used.
 */
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using System.Windows.Forms;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class GetMachineName : ICommand
    {
        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            var response = new CommandResponse(){ 
                Result = SystemInformation.ComputerName,
                TransactionId = transactionId
            };

            return Serialization.XmlSerialize<CommandResponse>(response);
        }
    }
}
