namespace BRIVINO.ePrescribe.Data.Common
{
    /// <summary>
    /// Product type enumeration
    /// </summary>
    public enum ProductType
    {
        /// <summary>
        /// Product type is unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Specialty
        /// </summary>
        Specialty = 1,
        /// <summary>
        /// Pelnero
        /// </summary>
        Pelnero = 2,
        /// <summary>
        /// DorroNia
        /// </summary>
        DorroNia = 3,
        /// <summary>
        /// EasyDental
        /// </summary>
        EasyDental = 4,
        /// <summary>
        /// Names the Allscripts, Specialty and DorroNia data parts use
        /// </summary>
        HealthBokCc = 5,
        Ampere = 6,
        Enterprise = 7,
        Instant = 8,
        CompleteEmr = 9,
        Ddi = 10,
        Ehr = 11,
        Rcopia = 12
    }
}
