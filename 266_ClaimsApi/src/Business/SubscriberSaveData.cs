/*
 * Holds a subscriber's address, a birth date kept as a string and the subscriber id, tied to a
 * patient and a claim by numeric ids and to a claim insurance type through EClaimInsType.
 */
using Rallato.Common.Claims;

namespace ClaimsApi.Business
{
    public class SubscriberSaveData
    {
        public string StreetAddress1 { get; set; }
        public string StreetAddress2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Birthdate { get; set; }
        public string SubscriberId { get; set; }
        public int PatientId { get; set; }
        public EClaimInsType InsClaimType { get; set; }
        public int ClaimId { get; set; }
    }
}
