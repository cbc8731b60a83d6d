namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
    /// <summary>
    /// A simple class that defines the parameters used by the PracticeTypeModificationLookup command.
    /// </summary>
    public class PracticeTypeModificationLookupParameters
    {
        private string brokerID;

        /// <summary>
        /// Used to specify the name of a broker.  This is typically 
        /// used to specify the name of the requestor.
        /// </summary>
        public string BrokerID
        {
            get { return brokerID; }
            set { brokerID = value; }
        }
        
        private string practiceTypeName;
        
        /// <summary>
        /// Used to specify the name of a practice type.
        /// </summary>
        public string PracticeTypeName
        {
            get { return practiceTypeName; }
            set { practiceTypeName = value; }
        }

        public override string ToString()
        {
            return "[BrokerID = " + BrokerID + "]; " + "[PracticeTypeName = " + PracticeTypeName + "]";
        }
    }
}
