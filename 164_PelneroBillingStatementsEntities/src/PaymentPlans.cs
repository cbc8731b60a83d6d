/*
 * One patient's payment plan figures: the total, the per-charge amount, the plan and first charge
 * dates, and the total charges.
 */
using System;

namespace Pelnero.BillingStatements.Entities
{
    public class PaymentPlans
    {
        public int PatientId { get; set; }
        public decimal Total { get; set; }

        public decimal ChargeAmount { get; set; }

        public DateTime PayPlanDate { get; set; }

        public DateTime FirstChargeDate { get; set; }

        public decimal TotalCharges { get; set; }
    }
}
