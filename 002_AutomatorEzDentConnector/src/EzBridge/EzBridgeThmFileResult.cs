/*
 * Holds the ThmFileName attribute read from a bridge Result element.
 */
namespace Automator.EzDentConnector.EzBridge
{
    public class EzBridgeThmFileResult
    {
        public string ThmFileName
        {
            get;
            set;
        }
    }
}
