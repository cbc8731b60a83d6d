/*
 * One statement row. LineItemSubmission serializes Date through TotalAmount; PatientId,
 * IsPaymentType and InsuranceBilledFlag are not among its serialized members.
 */
using System;

namespace Pelnero.BillingStatements.Entities
{
    public class LineItem
    {
        public DateTime Date { get; set; }

        public string Description { get; set; }

        public decimal PatientAmount { get; set; }

        public string PatientName { get; set; }

        public decimal InsuranceEstimate { get; set; }

        public decimal RunningBalance { get; set; }

        public decimal TotalAmount { get; set; }

        public int PatientId { get; set; }

        public bool IsPaymentType { get; set; }

        public int InsuranceBilledFlag { get; set; }
    }
}
