/*
 * Carries a single registration flag for a heartbeat reply, false until set.
 */
namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
    public class HeartBeatResponse
    {
        public bool Registered
        {
            get { return registered; }
            set { registered = value; }
        }

        private bool registered = false;

    }
}
