/*
 * Holds a reply's Return Value and Text; GetCommandResult uses -1 when no Return element is found.
 */
namespace Automator.EzDentConnector.EzBridge
{
    public class EzBridgeResult
    {
        public int Value
        {
            get;
            set;
        }

        public string Text
        {
            get;
            set;
        }
    }
}
