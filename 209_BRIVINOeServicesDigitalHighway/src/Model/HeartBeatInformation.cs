/*
 * Carries heartbeat interval and variance as plain strings; nothing here parses or checks them, so
 * any numeric meaning is left to the code that reads them.
 */
namespace BRIVINO.eServices.DigitalHighway.Model
{
    public class HeartBeatInformation
    {
        private string heartbeatInterval;

        public string HeartBeatInterval
        {
            get { return heartbeatInterval; }
            set { heartbeatInterval = value; }
        }

        private string heartbeatVariance;

        public string HeartBeatVariance
        {
            get { return heartbeatVariance; }
            set { heartbeatVariance = value; }
        }
    }
}
