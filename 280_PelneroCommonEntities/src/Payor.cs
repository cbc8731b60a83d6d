/*
 * Describes a payor with its identifiers, participation level and payment source, and flags for
 * real-time, medical, default, attachment and eligibility-request support.
 */
namespace Pelnero.Common.Entities
{
    public class Payor
    {
        public int Id { get; set; }
        public string PayorId { get; set; }
        public string Name { get; set; }
        public bool IsRealTime { get; set; }
        public bool IsMedical { get; set; }
        public bool IsDefault { get; set; }
        public string ParticipationLevel { get; set; }
        public string SourceOfPayment { get; set; }
        public bool AllowsAttachments { get; set; }
        public bool SupportsEligibilityRequest { get; set; }
        public string EligibilityPayorId { get; set; }

        /// <summary>
        /// Joins PayorId and Name with a colon, so "123" and "Dental Plan" give "123: Dental Plan";
        /// a null part becomes empty.
        /// </summary>
        public string DisplayName
        {
            get { return PayorId + ": " + Name; }
        }
    }
}
