/*
 * Command that reports a broker's identity, but only when that broker is a Windows service
 * install. In that case Result holds a serialized BrokerProperties built from the broker, with
 * IdentifyingName stored as CompanyName. Otherwise Result keeps its default value and the response
 * carries just the type name.
 */
using System;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.eServices.DigitalHighway.Utilities;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Commands.Model;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
    public class GetIsWindowsServiceInstall : ICommand
    {
        #region ICommand Members

        public string Execute(string parameters, IBroker broker, string transactionId)
        {
            CommandResponse response = new CommandResponse();
            response.Type = this.GetType().ToString();

            if ( broker.IsWindowsServiceInstall == true )
            {
                BrokerProperties brokerProperties = new BrokerProperties();
                brokerProperties.CompanyName = broker.IdentifyingName;
                brokerProperties.Id = broker.Id;
                brokerProperties.Address = broker.Address;                
                brokerProperties.IsWindowsServiceInstall = broker.IsWindowsServiceInstall;
                response.Result = Serialization.XmlSerialize<BrokerProperties>(brokerProperties);
            }

            return Serialization.XmlSerialize<CommandResponse>(response);
        }

        #endregion
    }
}
