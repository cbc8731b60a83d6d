namespace Rallato.Common.eDexEntities
{
    public enum ECategoryReservedType : long
    {
        /// <summary>
        /// InvalidType is -1, so 0 (CustomContact) is a real category, not the same as unset.
        /// </summary>
        InvalidType = -1L,
        /// <summary>
        /// These are stored as 64-bit values, while IRallatoContactCategory.ReserveType is an int,
        /// so converting between them is a narrowing cast.
        /// </summary>
        CustomContact = 0L,
        ActivePatient = 1L,
        NonPatientPatient = 2L,
        InactivePatient = 3L,
        ArchivedPatient = 4L,
        Employers = 5L,
        InsuranceCarriers = 6L,
        Lab = 7L,
        ReferredFrom = 8L,
        Staff = 9L,
        Provider = 10L,
        Deleted = 11L,
        ReferredTo = 12L,
        ReferredByPatient = 13L,
        EmergencyContacts = 14L,
        Pharmacies = 15L,
        PrimaryCarePhysicians = 16L,
    }
}
