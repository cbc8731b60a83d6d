/*
 * Tracks one insured's family deductible-met amounts (standard, preventive and other) for this
 * year and last year, along with the family benefit used. The constructor chooses the primary or
 * secondary columns of a GuesPatientRecord for both the ids and the amounts. After that, the
 * Update methods add to these fields in place, so later Get calls return the running totals.
 */
namespace InsEstimator
{
    using Rallato.Common.Claims;
    using Rallato.PORep.Misc.Guestimate;

    public class SubscriberData
    {
        /// <summary>
        /// The id properties are get-only and are set once in the constructor.
        /// </summary>
        public int InsuredId { get; }
        public int InsPlanId { get; }
        /// <summary>
        /// This is the plan of the opposite position: for a primary subscriber it holds the
        /// secondary plan id, and for a secondary subscriber the primary one.
        /// </summary>
        public int OtherInsPlanId { get; }
        
        /// <summary>
        /// These amounts are copied in FillData and afterwards change only through the additions in
        /// the Update methods.
        /// </summary>
        public decimal StdFamDedMet;
        public decimal PrvFamDedMet;
        public decimal OthFamDedMet;
        public decimal LastYrStdFamDedMet;
        public decimal LastYrPrvFamDedMet;
        public decimal LastYrOthFamDedMet;
        public decimal LastYrFamBenefitUsed;
        public decimal FamBenefitUsed { get; set; }

        public SubscriberData(IDataAccess dataAccess, GuesPatientRecord guesPatRec, bool primary)
        {
            if (primary)
            {
                InsuredId = guesPatRec.PrimInsuredId;
                InsPlanId = guesPatRec.PrimInsuredInsPlanId;
                OtherInsPlanId = guesPatRec.SecInsuredInsPlanId;
            }
            else
            {
                InsuredId = guesPatRec.SecInsuredId;
                InsPlanId = guesPatRec.SecInsuredInsPlanId;
                OtherInsPlanId = guesPatRec.PrimInsuredInsPlanId;
            }

            // FillData receives the same primary flag, so the amounts always come from the same
            // position as the ids.
            FillData(guesPatRec, primary);
        }

        /// <summary>
        /// Each branch copies eight values from the record, all from one position, with no checks
        /// or conversions.
        /// </summary>
        private void FillData(GuesPatientRecord guesPatRec, bool primary)
        {
            if (primary)
            {
                StdFamDedMet = guesPatRec.PrimInsuredFamStdDedMet;
                PrvFamDedMet = guesPatRec.PrimInsuredFamPrvDedMet;
                OthFamDedMet = guesPatRec.PrimInsuredFamOtherDedMet;
                LastYrStdFamDedMet = guesPatRec.PrimInsuredFamStdDedLastYr;
                LastYrPrvFamDedMet = guesPatRec.PrimInsuredFamPrvDedLastYr;
                LastYrOthFamDedMet = guesPatRec.PrimInsuredFamOtherDedLastYr;
                FamBenefitUsed = guesPatRec.PrimInsuredFamBenefits;
                LastYrFamBenefitUsed = guesPatRec.PrimInsuredFamBenefitsLastYr;
            }
            else
            {
                StdFamDedMet = guesPatRec.SecInsuredFamStdDedMet;
                PrvFamDedMet = guesPatRec.SecInsuredFamPrvDedMet;
                OthFamDedMet = guesPatRec.SecInsuredFamOtherDedMet;
                LastYrStdFamDedMet = guesPatRec.SecInsuredFamStdDedLastYr;
                LastYrPrvFamDedMet = guesPatRec.SecInsuredFamPrvDedLastYr;
                LastYrOthFamDedMet = guesPatRec.SecInsuredFamOtherDedLastYr;
                FamBenefitUsed = guesPatRec.SecInsuredFamBenefits;
                LastYrFamBenefitUsed = guesPatRec.SecInsuredFamBenefitsLastYr;
            }
        }

        /// <summary>
        /// Any type other than Standard, Preventive or Other, such as None, falls through and
        /// returns 0.
        /// </summary>
        public decimal GetFamDedMet(EDeductibleType dedType)
        {
            decimal dedMet = 0;
            switch (dedType)
            {
                case EDeductibleType.Standard:
                    dedMet = StdFamDedMet;
                    break;
                case EDeductibleType.Preventive:
                    dedMet = PrvFamDedMet;
                    break;
                case EDeductibleType.Other:
                    dedMet = OthFamDedMet;
                    break;
            }
            return dedMet;
        }

        /// <summary>
        /// Mirrors GetFamDedMet for last year's fields, and unmatched types also return 0.
        /// </summary>
        public decimal GetFamDedMetLastYear(EDeductibleType dedType)
        {
            decimal dedMetLastYr = 0;
            switch (dedType)
            {
                case EDeductibleType.Standard:
                    dedMetLastYr = LastYrStdFamDedMet;
                    break;
                case EDeductibleType.Preventive:
                    dedMetLastYr = LastYrPrvFamDedMet;
                    break;
                case EDeductibleType.Other:
                    dedMetLastYr = LastYrOthFamDedMet;
                    break;
            }
            return dedMetLastYr;
        }

        /// <summary>
        /// When lastYear is false, the current-year field changes. An unmatched type changes
        /// nothing. The amount has no bound, so a negative value lowers the total; for example,
        /// StdFamDedMet 50 plus -20 becomes 30.
        /// </summary>
        public void UpdateGetFamDedMet(EDeductibleType dedType, bool lastYear, decimal updateAmount)
        {
            if (!lastYear)
            {
                switch (dedType)
                {
                    case EDeductibleType.Standard:
                        StdFamDedMet += updateAmount;
                        break;
                    case EDeductibleType.Preventive:
                        PrvFamDedMet += updateAmount;
                        break;
                    case EDeductibleType.Other:
                        OthFamDedMet += updateAmount;
                        break;
                }
            }
            else
            {
                switch (dedType)
                {
                    case EDeductibleType.Standard:
                        LastYrStdFamDedMet += updateAmount;
                        break;
                    case EDeductibleType.Preventive:
                        LastYrPrvFamDedMet += updateAmount;
                        break;
                    case EDeductibleType.Other:
                        LastYrOthFamDedMet += updateAmount;
                        break;
                }
            }
        }

        /// <summary>
        /// The flag here reads the opposite way from UpdateGetFamDedMet: true updates the current
        /// year.
        /// </summary>
        public void UpdateFamBenefitUsed(bool thisYear, decimal updateAmount)
        {
            if (thisYear)
            {
                FamBenefitUsed += updateAmount;
            }
            else
            {
                LastYrFamBenefitUsed += updateAmount;
            }
        }
    }
}
