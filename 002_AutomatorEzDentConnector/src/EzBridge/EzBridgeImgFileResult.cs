/*
 * Holds the ImgFileName attribute read from a bridge Result element.
 */
namespace Automator.EzDentConnector.EzBridge
{
    public class EzBridgeImgFileResult
    {
        public string ImgFileName
        {
            get;
            set;
        }
    }
}
