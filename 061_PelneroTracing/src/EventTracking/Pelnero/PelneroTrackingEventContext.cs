/*
 * Tracking context that adds a client module id to the four values held by the base context; the
 * module id can still be changed after construction.
 */
namespace Pelnero.Tracing.EventTracking.Pelnero
{
    public class PelneroTrackingEventContext : TrackingEventContext
    {
        public PelneroTrackingEventContext(string clientId, string clientVersion, string clientModuleId, 
            string organizationId, string userId): base(clientId, clientVersion, organizationId, userId)
        {
            this.ClientModuleId = clientModuleId;
        }

        public string ClientModuleId { get; set; }
    }
}
