/*
 * Groups four string inputs for a lookup by machine name: a DHNS key, a product key, a machine
 * name and a parent broker ID. All start null, and nothing here checks or combines them.
 */
namespace BRIVINO.Common.Model
{
    /// <summary>
    /// Corresponds with the database parameters. No other purpose.
    /// </summary>
    public class DHNSLookupByMachineNameParameters
    {
        private string dHNSKey = null;

        public string DHNSKey
        {
            get { return dHNSKey; }
            set { dHNSKey = value; }
        }
        private string productKey = null;

        public string ProductKey
        {
            get { return productKey; }
            set { productKey = value; }
        }
        private string machineName = null;

        public string MachineName
        {
            get { return machineName; }
            set { machineName = value; }
        }
        private string parentBrokerID = null;

        public string ParentBrokerID
        {
            get { return parentBrokerID; }
            set { parentBrokerID = value; }
        }
    }         
}
