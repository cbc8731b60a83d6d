/*
 * Contract for one plan's benefit figures, implemented by BenefitData: annual maximum, expiry,
 * paid, remaining and pending amounts, renewal month, and per-type deductible figures.
 */
using Rallato.Common.Claims;
using System;

namespace InsEstimator
{
    public interface IInsuranceBenefits
    {
        decimal AnnualPlanBenefitsRequirement { get; }
        DateTime BenefitsExpire { get; }

        /// <summary>
        /// The only settable member, so callers can replace the paid amount.
        /// </summary>
        decimal PaidBenefitsYTD { get; set; }
        decimal EstBenefitsRemainingYTD { get; }
        decimal EstPaidBenefitsYTD { get; }
        decimal PendingInsEstYTD { get; }

        int RenewMonth { get; }

        decimal GetDeductibleOwedYTD(EDeductibleType deductibleType);
        decimal GetDeductibleRequirement(EDeductibleType deductibleType);
    }
}
