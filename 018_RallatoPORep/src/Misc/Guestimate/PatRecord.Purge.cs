namespace Rallato.PORep.Misc.Guestimate
{
    /// <summary>
    /// The patient's side of the yearly benefit reset (144's PurgeInsBenefitsManager), at the position
    /// (primary or secondary) that holds the insured, as InsuredRecord does it for the family; a change marks the record
    /// dirty, so that Update writes it.
    /// </summary>
    public partial class PatRecord
    {
        /// <summary>Rolls the current year's benefits and deductibles met into the last-year columns.</summary>
        public void PurgeBenefits(int insuredId)
        {
            if (PrInsuredId == insuredId)
            {
                PrBenefitsLastYr = PrBenefits; PrBenefits = decimal.Zero;
                PrStdDedLastYr = PrStdDed; PrPrvDedLastYr = PrPrvDed; PrOthDedLastYr = PrOthDed;
                PrStdDed = PrPrvDed = PrOthDed = decimal.Zero;
            }
            if (ScInsuredId == insuredId)
            {
                ScBenefitsLastYr = ScBenefits; ScBenefits = decimal.Zero;
                ScStdDedLastYr = ScStdDed; ScPrvDedLastYr = ScPrvDed; ScOthDedLastYr = ScOthDed;
                ScStdDed = ScPrvDed = ScOthDed = decimal.Zero;
            }
            Dirty |= PrInsuredId == insuredId || ScInsuredId == insuredId;
        }

        /// <summary>Moves a claim's received amount from last year into this year, or adds it to last year.</summary>
        public void AdjustPrimaryPatientBenefits(bool applyToCurrent, decimal totalReceived)
        {
            if (applyToCurrent) { PrBenefits += totalReceived; PrBenefitsLastYr -= totalReceived; }
            else PrBenefitsLastYr += totalReceived;
            Dirty = true;
        }

        public void AdjustSecondaryPatientBenefits(bool applyToCurrent, decimal totalReceived)
        {
            if (applyToCurrent) { ScBenefits += totalReceived; ScBenefitsLastYr -= totalReceived; }
            else ScBenefitsLastYr += totalReceived;
            Dirty = true;
        }

        public void AdjustPrimaryFamilyDeductions(bool applyToCurrent, decimal stdAmount, decimal prvAmount, decimal otherAmount)
        {
            if (applyToCurrent)
            {
                PrStdDed += stdAmount; PrPrvDed += prvAmount; PrOthDed += otherAmount;
                PrStdDedLastYr -= stdAmount; PrPrvDedLastYr -= prvAmount; PrOthDedLastYr -= otherAmount;
            }
            else { PrStdDedLastYr += stdAmount; PrPrvDedLastYr += prvAmount; PrOthDedLastYr += otherAmount; }
            Dirty = true;
        }

        public void AdjustSecondaryFamilyDeductions(bool applyToCurrent, decimal stdAmount, decimal prvAmount, decimal otherAmount)
        {
            if (applyToCurrent)
            {
                ScStdDed += stdAmount; ScPrvDed += prvAmount; ScOthDed += otherAmount;
                ScStdDedLastYr -= stdAmount; ScPrvDedLastYr -= prvAmount; ScOthDedLastYr -= otherAmount;
            }
            else { ScStdDedLastYr += stdAmount; ScPrvDedLastYr += prvAmount; ScOthDedLastYr += otherAmount; }
            Dirty = true;
        }
    }
}
