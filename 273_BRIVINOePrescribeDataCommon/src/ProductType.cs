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
        EasyDental = 4
    }
}
