/*
 * Holds the attributes of the first Patient element in a bridge reply; each one stays null if its
 * attribute is missing.
 */
namespace Automator.EzDentConnector.EzBridge
{
    public class EzBridgePatientResult
    {
        public string ChartNo
        {
            get;
            set;
        }

        public string FirstName
        {
            get;
            set;
        }

        public string LastName
        {
            get;
            set;
        }

        public string Birthdate
        {
            get;
            set;
        }
    }
}
