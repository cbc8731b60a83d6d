namespace BRIVINO.ePrescribe.Data.Common
{
    /// <summary>
    /// Operating mode enumeration
    /// </summary>
    public enum OperatingMode
    {
        /// <summary>
        /// Operating mode is unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Operating in test mode
        /// </summary>
        Test = 1,
        /// <summary>
        /// Operating in live mode
        /// </summary>
        Live = 2,
        /// <summary>
        /// Names the Pelnero and Easy Dental back-ends use for the unknown mode
        /// </summary>
        Undefined = Unknown,
        None = Unknown,
        /// <summary>
        /// Modes the Easy Dental back-end stores by name
        /// </summary>
        NewCrop = 3,
        Standard = 4,
        /// <summary>
        /// Names the Allscripts, Specialty and DorroNia data parts use
        /// </summary>
        ePrescribe = 5,
        Production = 6
    }
}
