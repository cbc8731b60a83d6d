/*
 * Short-backed claim insurance slot with Description labels. None is -1, the four primary and
 * secondary dental and medical slots are 0 to 3, and Tertiary and Quaternary carry no label.
 */
using System.ComponentModel;

namespace Rallato.Common.Claims
{
    public enum EClaimInsType : short
    {
        [Description("N/A")]
        None = -1,
        [Description("Primary/Dental")]
        PrimaryDentalClaim = 0,
        [Description("Secondary/Dental")]
        SecondaryDentalClaim = 1,
        [Description("Primary/Medical")]
        PrimaryMedicalClaim = 2,
        [Description("Secondary/Medical")]
        SecondaryMedicalClaim = 3,

        // The names that Rallato.PORep's record classes use.
        Tertiary = 4,
        Quaternary = 5,
    }

}
