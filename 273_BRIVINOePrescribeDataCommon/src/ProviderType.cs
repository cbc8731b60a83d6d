namespace BRIVINO.ePrescribe.Data.Common
{
    /// <summary>
    /// User maps each type except Unknown to one rights flag; Unknown behaves like Staff when
    /// written.
    /// </summary>
    public enum ProviderType
    {
        Unknown = 0,
        Doctor = 1,
        MidLevelNoSupervision = 2,
        MidLevelSupervision = 3,
        PrescribeOnBehalfNoReview = 4,
        PrescribeOnBehalfSomeReview = 5,
        PrescribeOnBehalfAllReview = 6,
        Staff = 7
    }
}
