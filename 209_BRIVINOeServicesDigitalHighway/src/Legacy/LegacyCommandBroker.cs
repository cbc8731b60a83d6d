/*
 * Connects a broker to the Digital Highway through one fixed parent URL. Connect builds a
 * CommandBrokerConfiguration with the stored id and the parent URL as its only client endpoint,
 * then passes it to the broker with the developer license key constant.
 */
using BRIVINO.eServices.DigitalHighway.Interfaces;
using BRIVINO.Common;
using BRIVINO.eServices.DigitalHighway.Brokering;

namespace BRIVINO.eServices.DigitalHighway.Legacy
{
    public class LegacyCommandBroker
    {
        #region Properties

        public string BrokerId { get; private set; }

        public IBroker Broker { get; private set; }

        public string ParentBrokerURL { get; private set; }

        #endregion
        public LegacyCommandBroker(string brokerId, IBroker broker, string parentBrokerURL)
        {
            this.BrokerId = brokerId;
            this.Broker = broker;
            this.ParentBrokerURL = parentBrokerURL;
        }

        public KeyValidationStatus Connect()
        {
            var brokerConfiguration = new CommandBrokerConfiguration();
            brokerConfiguration.Id = BrokerId;
            brokerConfiguration.ClientEndpointAddresses.Add(ParentBrokerURL);
            // Each call builds a new configuration, and the KeyValidationStatus is returned
            // unchanged for the caller to check.
            var validationStatus = Broker.ConnectToDigitalHighway(brokerConfiguration, DigitalHighwayConstants.DIGITAL_HIGHWAY_DEVELOPER_LICENSE_KEY);
            return validationStatus;
        }
    }
}
