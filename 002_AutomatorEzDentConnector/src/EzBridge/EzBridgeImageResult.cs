/*
 * Holds the attributes of one Image element from a bridge reply, all kept as unparsed strings,
 * including both date-time values.
 */
namespace Automator.EzDentConnector.EzBridge
{
    public class EzBridgeImageResult
    {
        public string ImgFileName
        {
            get;
            set;
        }

        public string Modality
        {
            get;
            set;
        }

        public string AcqDateTime
        {
            get;
            set;
        }

        public string UpdateDateTime
        {
            get;
            set;
        }

        public string AcqMode
        {
            get;
            set;
        }
    }
}
