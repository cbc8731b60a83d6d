/*
 * Holds one root node server address, which defaults to an empty string rather than null.
 */
namespace BRIVINO.eServices.DigitalHighway.Settings.Model
{
    public class RootNodeServer
    {
        public string RootNodeServerAddress
        {
            get { return rootNodeServerAddress; }
            set { rootNodeServerAddress = value; }
        }

        private string rootNodeServerAddress = string.Empty;

    }
}
