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
        Dental = PrimaryDentalClaim,
        DentalXMedical = SecondaryDentalClaim,
        Medical = PrimaryMedicalClaim,
        MedicalXDental = SecondaryMedicalClaim,
        PrimDent = PrimaryDentalClaim,
        SecDent = SecondaryDentalClaim,
        PrimMedicalX12 = PrimaryMedicalClaim,
        SecMedicalX12 = SecondaryMedicalClaim,
        // a report row's medical claim of the other coverage
        Both = SecondaryMedicalClaim
    }

}
