/*
 * Plain data for one insured subscriber: ids, name, ID number, benefit checkboxes and an optional
 * benefit begin date with its own checked flag; it has no logic.
 */
using System;

namespace InsuranceCoverage.Models
{
    public class InsuranceSubscriber
    {
        public int InsuredId { get; set; }
        public DateTime OrigTimestamp { get; set; }
        public string SubscriberName { get; set; }
        public string SubscriberIdNum { get; set; }
        public bool AssignmentOfBenefitsChecked { get; set; }
        public bool ReleaseOfInformationChecked { get; set; }
        public DateTime? SubscriberBenefitBeginDate { get; set; }
        public bool SubscriberBenefitBeginDateIsChecked { get; set; }

        public int CarrierId { get; set; }
        public int EmployerId { get; set; }
        public int InsPartyId { get; set; }
    }
}
