/*
 * Two allergy kinds; Class is 0, so an unset value defaults to it.
 */
namespace BRIVINO.ePrescribe.Data.Common
{
    public enum AllergyType
    {
        Class = 0,
        Medication = 1
    }
}
