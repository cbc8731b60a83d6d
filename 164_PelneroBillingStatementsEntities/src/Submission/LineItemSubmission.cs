/*
 * Serializes a LineItem under the contract name lineItem, reading each value from the wrapped item
 * when it is serialized. Date, description and patient name are always written. The four amounts
 * use EmitDefaultValue = false, so a zero amount is left out; for example, an insurance estimate
 * of 0 produces no insuranceEstimate member.
 */
using System;
using System.Runtime.Serialization;

namespace Pelnero.BillingStatements.Entities.Submission
{
    [DataContract(Name = "lineItem")]
    public class LineItemSubmission
    {
        private readonly LineItem lineItem;

        public LineItemSubmission(LineItem lineItem) => this.lineItem = lineItem;

        [DataMember]
        public DateTime date => this.lineItem.Date;

        [DataMember]
        public string description => this.lineItem.Description;

        [DataMember(EmitDefaultValue = false)]
        public decimal patientAmount => this.lineItem.PatientAmount;

        [DataMember]
        public string patientName => this.lineItem.PatientName;

        [DataMember(EmitDefaultValue = false)]
        public decimal insuranceEstimate => this.lineItem.InsuranceEstimate;

        [DataMember(EmitDefaultValue = false)]
        public decimal runningBalance => this.lineItem.RunningBalance;

        [DataMember(EmitDefaultValue = false)]
        public decimal totalAmount => this.lineItem.TotalAmount;
    }
}
