/*
 * Turns one plan's deductible and maximum records into benefit figures, using either family or
 * individual amounts as chosen once by the family flag. The constructor picks the first in-network
 * legacy maximum and seeds PaidBenefitsYTD from it. It also fixes the expiry at the last day of
 * the month before the renewal month, one year on. Deductible lookups search only current-year
 * records whose definition id is derived from the deductible type. After the parameterless
 * constructor every collection and the maximum are null, so the amount members report 0 and both
 * dates stay at the sentinel.
 */
using Rallato.Common.Claims;
using Rallato.Common.Insurance;
using Rallato.PORep.Insurance;
using System;
using System.Collections.Generic;
using System.Linq;

namespace InsEstimator.Data
{
    public class BenefitData : IInsuranceBenefits
    {
        private readonly IEnumerable<IInsuranceDedMax> deductibles;
        private readonly IEnumerable<IInsuranceDedMax> maximums;
        private readonly bool family;
        private readonly decimal pendingEst;
        private readonly IInsuranceDedMax max;
        /// <summary>
        /// Sentinel for "no renewal date"; RenewMonth reports 0 whenever renewDate falls on this
        /// day.
        /// </summary>
        private readonly DateTime FaircomMinDate = new DateTime(1770, 1, 1);
        private readonly DateTime renewDate;
        private readonly DateTime expireDate; //Benefit Expire date based on RenewalDate/RenewMonth

        public BenefitData()
        {
            expireDate = renewDate = FaircomMinDate;
        }

        public BenefitData(DateTime renewDate, IEnumerable<IInsuranceDedMax> deductibles, IEnumerable<IInsuranceDedMax> maximums, bool family, decimal pendingEst)
        {
            this.renewDate = renewDate;
            this.deductibles = deductibles;
            this.maximums = maximums;
            this.family = family;
            this.pendingEst = pendingEst;

            // Only an in-network maximum flagged legacy counts; with none, or null maximums, max
            // stays null and every maximum-based member falls back to 0.
            max = maximums != null ? maximums.FirstOrDefault(m => m.OutOfNetworkFlag == EInsOutOfNetworkFlag.False && m.Islegacy) : null;

            // Seeded from the family met amount even when family is false; the public setter lets
            // callers replace it later.
            PaidBenefitsYTD = max?.FamilyAnnualMet ?? 0m;

            // Renewal month 3 of year Y gives month 2 of year Y+1. The day is DaysInMonth's
            // result, so it is 28 or 29 depending on the leap year.
            int expireMonth = renewDate.Month - 1;
            int expireYear = renewDate.Year + 1;

            // A January renewal gives month 0, which wraps to December; decrementing the year
            // keeps it in year Y rather than Y+1.
            if (expireMonth < 1)
            {
                expireMonth = 12;
                expireYear--;
            }

            int maxYearDays = DateTime.DaysInMonth(expireYear, expireMonth);
            expireDate = new DateTime(expireYear, expireMonth, maxYearDays);
        }


        public decimal AnnualPlanBenefitsRequirement => family ? max?.Familyannualamount ?? 0m : max?.Indvannualamount ?? 0m;


        public DateTime BenefitsExpire => expireDate;


        private decimal MaxBenefitOwed => max == null ? 0 : max.GetBenefitOwed(true);


        /// <summary>
        /// Only a positive owed amount is passed on; zero, or the unlimited marker of a maximum
        /// without amounts, reports 0.
        /// </summary>
        public decimal EstBenefitsRemainingYTD => MaxBenefitOwed > 0 && MaxBenefitOwed < Constants.UnlimitedBenefits / 2 ? MaxBenefitOwed : 0;


        public decimal EstPaidBenefitsYTD
        {
            get
            {
                if (max == null) return 0m;
                // Met is capped at the annual amount, so a met of 1200 against an annual 1000
                // reports 1000.
                return family ? Math.Min(max.EstFamilyAnnualmet, max.Familyannualamount) : Math.Min(max.Indivannualmet, max.Indvannualamount);
            }
        }

        public decimal PaidBenefitsYTD { get; set; }


        public decimal PendingInsEstYTD => pendingEst;


        public int RenewMonth => renewDate.Date == FaircomMinDate.Date ? 0 : renewDate.Month;


        public decimal GetDeductibleOwedYTD(EDeductibleType deductibleType)
        {
            // The definition id is the deductible type's underlying value plus one, and only
            // current-year records match.
            var deductible = deductibles?.FirstOrDefault(d => d.Dedmaxdefid == (int)(deductibleType + 1) && d.YearFlag == EInsYearFlag.CurrentYear);
            // Family subtracts the estimated family met, individual the individual met; annual 50
            // with met 30 gives 20, met 60 clamps to 0.
            return deductible == null ? 0m : Math.Max(0m, family ? deductible.Familyannualamount - deductible.EstFamilyAnnualmet : deductible.Indvannualamount - deductible.Indivannualmet);
        }

        public decimal GetDeductibleRequirement(EDeductibleType deductibleType)
        {
            var deductible = deductibles?.FirstOrDefault(d => d.Dedmaxdefid == (int)(deductibleType + 1) && d.YearFlag == EInsYearFlag.CurrentYear);
            return deductible == null ? 0m : family ? deductible.Familyannualamount : deductible.Indvannualamount;
        }
    }
}
