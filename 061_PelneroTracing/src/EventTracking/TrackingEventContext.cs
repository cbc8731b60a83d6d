/*
 * Carries where an event came from: client id and version, organization and user, all set only
 * through the constructor. The Pendo converter also needs the PelneroTrackingEventContext subtype,
 * which adds a client module id.
 */
namespace Pelnero.Tracing.EventTracking
{
    public class TrackingEventContext
    {
        public TrackingEventContext(string clientId, string clientVersion,
            string organizationId, string userId)
        {
            ClientId = clientId;
            ClientVersion = clientVersion;
            OrganizationId = organizationId;
            UserId = userId;
        }
        
        public string ClientId { get; private set; }
        public string ClientVersion { get; private set; }
        public string OrganizationId { get; private set; }
        public string UserId { get; private set; }
    }
}
