namespace eDex.DataRecords
{
    using System;

    /// <summary>
    /// This is used to specify the source of this entity. 
    /// </summary>
    public enum ENoteSource : long
    {
        /// <summary>
        /// The invalid type is a default value. 
        /// </summary>
        InvalidType = -1,

        /// <summary>
        /// Type for patient notes
        /// </summary>
        Patient = 1,

        /// <summary>
        /// Type for employer notes
        /// </summary>
        Employer = 2,

        /// <summary>
        /// Type for insurance carrier notes
        /// </summary>
        InsuranceCarriers = 6,

        /// <summary>
        /// Type for lab notes
        /// </summary>
        Lab = 7,

        /// <summary>
        /// Type for referral source notes
        /// </summary>
        Referral = 8,

        /// <summary>
        /// Type for staff notes
        /// </summary>
        Staff = 9,

        /// <summary>
        /// Type for provider notes
        /// </summary>
        Provider = 10,

        /// <summary>
        /// Type for pharmacy notes
        /// </summary>
        Pharmacy = 11,

        /// <summary>
        /// Type for primary care physician notes. 
        /// </summary>
        PrimaryCarePhys = 12,

        /// <summary>
        /// Type for Raw Claim Status from clearing house
        /// </summary>
        RawClaimStatus = 13,

        /// <summary>
        /// Type for customizable business entities
        /// </summary>
        Custom = 1000,

        /// <summary>
        /// Type for raw remittance (EOB) data. The enum is backed by long, and its values are not
        /// contiguous: 3 to 5 are skipped, and the custom range starts at 1000. Any new member
        /// needs a value that does not collide with these, because changing an existing number
        /// would change how saved notes are read back.
        /// </summary>
        RawEob = 1001,
    }
}
