using Rallato.Common.Claims;
using Rallato.Common.Insurance;

namespace InsEstimator.Data
{
    /// <summary>
    /// Per-procedure coverage result for one insured and plan, filled in by the estimator.
    /// </summary>
    public class ProcedureInsuranceData
    {
        public int InsuredId { get; set; }
        public int PlanId { get; set; }
        public decimal CoveragePercent { get; set; }        // What is the coverage this procedure gets. 
        public decimal CurrentCoverage { get; set; }        // What is the coverage of this procedure given the current procedure cost, ins maximum, and deductible
        public decimal InsuranceEstimate { get; set; }      // What will the insurance cover for this procedure, handles max and deductible
        public decimal InsuranceEstimateWOutMax { get; set; }   // Ignores the max when computing insurance which will ignore copay options if the max is met.
        public decimal RemInsuranceEstimate { get; set; }
        public decimal SubscriberInsuranceEstimate { get; set; }    // This gives us an estimate of what the sub is going to pay.
        public decimal PaymentTableAmount { get; set; }             // What does the payment table say this code can cost
        public decimal OverrideAmount { get; set; }                 // What is any of the overrides for this procedure

        public CoPayCalcOptions CoPayOption { get; set; }           // The copayment option that should be applied to this procedure
        public decimal CoPayAmount { get; set; }
        /// <summary>
        /// -1 marks "no allowed amount set", so a real allowed amount of zero can be told apart
        /// from none.
        /// </summary>
        public decimal AllowedAmount { get; set; } = -1.00M;        // The allowed maximum that will be paid on this procedure
        public decimal DeductibleAmount { get; set; }               // What is the deductible amount that needs to be applied to this procedure
        public bool DeductibleRequired { get; set; }                // Tells us whether the patient needs to to meet any deductibles
        public bool MaximumMet { get; set; }                        // Tells us that this procedures estimate was calculated ignoring insurance
        public bool MaximumReduced { get; set; }                    // Tells us that this procedures estimate was calculated without enough max to cover the entire plan shows the reduction state
        /// <summary>
        /// Starts as unknown until a deductible category is matched for the procedure.
        /// </summary>
        public EDeductibleType DeductibleCategory { get; set; } = EDeductibleType.None;
        public decimal PaymentApplied { get; set; }                 // The amount that will be paid between copay and insurance.  This is for any procedures that aren't part of an estimate.
        /// <summary>
        /// Annual unless set otherwise, in step with the annual-only deductible lookups in
        /// BenefitData.
        /// </summary>
        public EInsYearFlag YearFlag { get; set; } = EInsYearFlag.CurrentYear;
    }
}
