/*
 * Holds a patient's primary and secondary dental and medical insured ids and tests whether two
 * patients share any of them.
 */
namespace FamilyEdit.DTO
{
    public class InsuranceIdDto
    {
        public int Patid { get; set; }
        public int PrimDental { get; set; }
        public int SecDental { get; set; }
        public int PrimMedical { get; set; }
        public int SecMedical { get; set; }

        /// <summary>
        /// Returns false for the same Patid, or when every id of this patient is zero. Otherwise it
        /// returns true if a dental id equals either dental id of the other patient, or a medical
        /// id equals either medical id. Example: PrimDental 5 against the other's SecDental 5 gives
        /// true.
        /// </summary>
        public bool HasLinkedInsurance(InsuranceIdDto dto)
        {
            if (PrimDental != 0 || SecDental != 0 || PrimMedical != 0 || SecMedical != 0)
            {
                if (Patid != dto.Patid)
                {
                    return (IsSameInsured(PrimDental, dto.PrimDental) || IsSameInsured(PrimDental, dto.SecDental) || 
                            IsSameInsured(SecDental, dto.PrimDental) || IsSameInsured(SecDental, dto.SecDental) ||
                            IsSameInsured(PrimMedical, dto.PrimMedical) || IsSameInsured(PrimMedical, dto.SecMedical) ||
                            IsSameInsured(SecMedical, dto.PrimMedical) || IsSameInsured(SecMedical, dto.SecMedical));
                }
            }
            return false;
        }

        /// <summary>
        /// Zero means no insured, so two zeros never count as a match.
        /// </summary>
        private static bool IsSameInsured(int insuredId, int otherInsuredId)
        {
            return insuredId != 0 && insuredId == otherInsuredId;
        }
    }
}
