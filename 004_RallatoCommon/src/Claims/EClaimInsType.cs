using System.ComponentModel;

namespace Rallato.Common.Claims
{
    /// <summary>
    /// None is -1 so that 0 stays PrimaryDentalClaim. Dental values are even-offset pairs before
    /// medical, primary then secondary.
    /// </summary>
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
        Primary = PrimaryDentalClaim,
        Secondary = SecondaryDentalClaim,
        Tertiary = 4,
        Quaternary = 5,

        // The names that ClaimsApi (266) uses.
        [Description("Primary/Dental")]Dental = PrimaryDentalClaim,
        [Description("Secondary/Dental")]DentalXMedical = SecondaryDentalClaim,
        [Description("Primary/Medical")]Medical = PrimaryMedicalClaim,
        [Description("Secondary/Medical")]MedicalXDental = SecondaryMedicalClaim,
        [Description("Primary/Dental")]PrimDent = PrimaryDentalClaim,
        [Description("Secondary/Dental")]SecDent = SecondaryDentalClaim,
        [Description("Primary/Medical")]PrimMedicalX12 = PrimaryMedicalClaim,
        [Description("Secondary/Medical")]SecMedicalX12 = SecondaryMedicalClaim,
        // a report row's medical claim of the other coverage
        [Description("Secondary/Medical")]Both = SecondaryMedicalClaim
    }

}
