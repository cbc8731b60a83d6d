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
        Staff = 7,
        /// <summary>
        /// Names the Allscripts, Specialty and DorroNia data parts use
        /// </summary>
        Other = 8,
        MedicalAssistant = 9,
        RegistedNurse = 10,
        Pharmacist = 11,
        NursePractitioner = 12,
        PhysicianAssistant = 13,
        /// <summary>
        /// Name the presenters (180) use
        /// </summary>
        PrescribeOnBehalf_NoReview = PrescribeOnBehalfNoReview
    }
}
