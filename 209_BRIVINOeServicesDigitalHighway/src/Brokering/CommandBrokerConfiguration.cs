using System.Collections.Generic;

namespace BRIVINO.eServices.DigitalHighway.Brokering
{
    public class CommandBrokerConfiguration
    {
        #region - Private Fileds -
        private string availableCommandsDirectory = string.Empty;
        private List<string> clientEndpointAddresses = new List<string>();
        private string id;
        #endregion

        #region - Public Properties -
        /// <summary>
        /// Gets or sets directory path where available commands are stored
        /// </summary>
        public string AvailableCommandsDirectory
        {
            get { return availableCommandsDirectory; }
            set { availableCommandsDirectory = value; }
        }

        /// <summary>
        /// Gets or sets paths for client endpoint addressess that this server is listening for
        /// </summary>
        public List<string> ClientEndpointAddresses
        {
            get { return clientEndpointAddresses; }
            set { clientEndpointAddresses = value; }
        }
        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        #endregion
    }
}
