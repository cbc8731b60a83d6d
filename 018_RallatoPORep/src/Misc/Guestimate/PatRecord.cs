using Rallato.Common.Claims;
using Rallato.Common.Insurance;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Misc.Guestimate
{
    /// <summary>
    /// A patient's insurance benefits and deductibles met, at the primary and secondary position,
    /// as the estimates read them from the Patient table.
    /// </summary>
    [TableMapping("Patient")]
    public partial class PatRecord : Persistent
    {
        public PatRecord() { }

        public PatRecord(int patId, IConnection con) => Load<PatRecord>(patId, con);

        [ColumnMapping("Patid"), KeyColumn]
        public int PatId { get; set; }

        [ColumnMapping("Famid")]
        public int FamilyId { get; set; }

        [ColumnMapping("Guarid")]
        public int GuarId { get; set; }

        [ColumnMapping("PrimInsuredId")]
        public int PrInsuredId { get; set; }

        [ColumnMapping("SecInsuredId")]
        public int ScInsuredId { get; set; }

        [ColumnMapping("Primbenefits")]
        public decimal PrBenefits { get; set; }

        [ColumnMapping("Primbenefitslastyr")]
        public decimal PrBenefitsLastYr { get; set; }

        [ColumnMapping("Primstdded")]
        public decimal PrStdDed { get; set; }

        [ColumnMapping("Primprvded")]
        public decimal PrPrvDed { get; set; }

        [ColumnMapping("Primotherded")]
        public decimal PrOthDed { get; set; }

        [ColumnMapping("Primstddedlt")]
        public decimal PrStdDedLT { get; set; }

        [ColumnMapping("Primprvdedlt")]
        public decimal PrPrvDedLT { get; set; }

        [ColumnMapping("Primotherdedlt")]
        public decimal PrOthDedLT { get; set; }

        [ColumnMapping("Primstddedlastyr")]
        public decimal PrStdDedLastYr { get; set; }

        [ColumnMapping("Primprvdedlastyr")]
        public decimal PrPrvDedLastYr { get; set; }

        [ColumnMapping("Primotherdedlastyr")]
        public decimal PrOthDedLastYr { get; set; }

        [ColumnMapping("Secbenefits")]
        public decimal ScBenefits { get; set; }

        [ColumnMapping("Secbenefitslastyr")]
        public decimal ScBenefitsLastYr { get; set; }

        [ColumnMapping("Secstdded")]
        public decimal ScStdDed { get; set; }

        [ColumnMapping("Secprvded")]
        public decimal ScPrvDed { get; set; }

        [ColumnMapping("Secotherded")]
        public decimal ScOthDed { get; set; }

        [ColumnMapping("Secstddedlt")]
        public decimal SecStdDedLT { get; set; }

        [ColumnMapping("Secprvdedlt")]
        public decimal SecPrvDedLT { get; set; }

        [ColumnMapping("Secotherdedlt")]
        public decimal SecOthDedLT { get; set; }

        [ColumnMapping("Secstddedlastyr")]
        public decimal ScStdDedLastYr { get; set; }

        [ColumnMapping("Secprvdedlastyr")]
        public decimal ScPrvDedLastYr { get; set; }

        [ColumnMapping("Secotherdedlastyr")]
        public decimal ScOthDedLastYr { get; set; }

        public int GetInsuredIdAtPos(EInsurancePosition position)
        {
            if (position == EInsurancePosition.Primary)
                return PrInsuredId;
            if (position == EInsurancePosition.Secondary)
                return ScInsuredId;
            return 0;
        }

        /// <summary>
        /// The patient's own deductible met of the given type at the given position: this year's,
        /// last year's or the lifetime amount. Other year flags give zero.
        /// </summary>
        public decimal GetDeductibleMet(EDeductibleType dedType, EInsurancePosition position, EInsYearFlag yearFlag)
        {
            bool primary = position == EInsurancePosition.Primary;
            if (!primary && position != EInsurancePosition.Secondary)
                return decimal.Zero;

            switch (yearFlag)
            {
                case EInsYearFlag.CurrentYear:
                    return Pick(dedType, primary ? PrStdDed : ScStdDed, primary ? PrPrvDed : ScPrvDed, primary ? PrOthDed : ScOthDed);
                case EInsYearFlag.PreviousYear:
                    return Pick(dedType, primary ? PrStdDedLastYr : ScStdDedLastYr, primary ? PrPrvDedLastYr : ScPrvDedLastYr, primary ? PrOthDedLastYr : ScOthDedLastYr);
                case EInsYearFlag.LifeTime:
                    return Pick(dedType, primary ? PrStdDedLT : SecStdDedLT, primary ? PrPrvDedLT : SecPrvDedLT, primary ? PrOthDedLT : SecOthDedLT);
            }
            return decimal.Zero;
        }

        private static decimal Pick(EDeductibleType dedType, decimal standard, decimal preventive, decimal other)
        {
            switch (dedType)
            {
                case EDeductibleType.Standard: return standard;
                case EDeductibleType.Preventive: return preventive;
                case EDeductibleType.Other: return other;
            }
            return decimal.Zero;
        }
    }
}
