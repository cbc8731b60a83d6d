/*
 * Holds one deductible amount tagged by insurance position, deductible type, benefit type and year
 * flag, all four fixed when the entry is built.
 */
using Rallato.Common.Claims;
using Rallato.Common.Insurance;

namespace InsEstimator
{
    public class DeductibleEntry
    {
        public EInsurancePosition Position { get; }
        public EDeductibleType DeductibleType { get; }
        public EBenefitType BenefitType { get; }
        public EInsYearFlag YearFlag { get; }
        /// <summary>
        /// The only mutable member; the internal setter lets code in this assembly change the
        /// amount after construction.
        /// </summary>
        public decimal Value { get; internal set; }

        public DeductibleEntry(EInsurancePosition pos, EDeductibleType deductibleType, EBenefitType benefitType, EInsYearFlag yearFlag, decimal value)
        {
            Position = pos;
            DeductibleType = deductibleType;
            BenefitType = benefitType;
            YearFlag = yearFlag;
            Value = value;
        }
    }
}
