using Rallato.Common.eDexEntities;

namespace Rallato.PatientRegistration
{
    /// <summary>Bounds of the contact categories' reserved types.</summary>
    public static class ContactCategoryType
    {
        /// <summary>The highest reserved type of a category that the practice made itself (and may rename or delete).</summary>
        public const ECategoryReservedType UnReserved = ECategoryReservedType.CustomContact;
    }
}
