/*
 * Collects the inputs for registering a node: broker and parent broker IDs, machine name, account
 * and product keys, version, an MSI product code and a list of node type names, all null until
 * assigned.
 */
using System;
using System.Collections.Generic;

namespace BRIVINO.Common.Model
{
    /// <summary>
    /// Corresponds with the database parameters. No other purpose.
    /// </summary>
    public class RegisterNodeParameters
    {
        private string brokerID = null;
        private string parentBrokerID = null;
        private string machineName = null;
        private string accountKey = null;
        private string productKey = null;
        private string version = null;
        /// <summary>
        /// Starts as null rather than an empty list, so a caller must assign a list before adding
        /// types. The setter keeps the caller's own list object, so later changes to that list show
        /// through here.
        /// </summary>
        private List<string> nodeTypeList = null;

        public List<string> NodeTypeList
        {
            get { return nodeTypeList; }
            set { nodeTypeList = value; }
        }
        private string mSIProductCode = null;

        public string MSIProductCode
        {
            get { return mSIProductCode; }
            set { mSIProductCode = value; }
        }

        public string BrokerID
        {
            get { return brokerID; }
            set { brokerID = value; }
        }

        public string ParentBrokerID
        {
            get { return parentBrokerID; }
            set { parentBrokerID = value; }
        }

        public string MachineName
        {
            get { return machineName; }
            set { machineName = value; }
        }

        public string AccountKey
        {
            get { return accountKey; }
            set { accountKey = value; }
        }

        public string ProductKey
        {
            get { return productKey; }
            set { productKey = value; }
        }

        public string Version
        {
            get { return version; }
            set { version = value; }
        }
    }
}
