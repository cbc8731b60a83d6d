/*
 * Classifies claim insurance types as dental or medical, and as primary or secondary position.
 */
using Rallato.Common.Insurance;

namespace Rallato.Common.Claims
{
    public static class ClaimEnumExtensions
    {
        /// <summary>
        /// Only the primary and secondary dental types count, and any other type gives false;
        /// IsMedical works the same way for medical.
        /// </summary>
        public static bool IsDental(this EClaimInsType etype)
        {
            return etype == EClaimInsType.PrimaryDentalClaim ||
                   etype == EClaimInsType.SecondaryDentalClaim;
        }

        public static bool IsMedical(this EClaimInsType etype)
        {
            return etype == EClaimInsType.PrimaryMedicalClaim ||
                   etype == EClaimInsType.SecondaryMedicalClaim;
        }

        public static EInsurancePosition GetPosition(this EClaimInsType eType)
        {
            switch (eType)
            {
                case EClaimInsType.PrimaryDentalClaim:
                case EClaimInsType.PrimaryMedicalClaim:
                    return EInsurancePosition.Primary;

                case EClaimInsType.SecondaryDentalClaim:
                case EClaimInsType.SecondaryMedicalClaim:
                    return EInsurancePosition.Secondary;
            }

            // Types outside the four listed claims fall back to Primary rather than failing.
            return EInsurancePosition.Primary;
        }

    }
}
