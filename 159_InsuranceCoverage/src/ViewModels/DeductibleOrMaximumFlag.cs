/*
 * Enums choosing between deductible and maximum, and among individual annual, individual lifetime
 * and family annual deductibles.
 */
namespace InsuranceCoverage.ViewModels
{
    public enum DeductibleOrMaximumFlag
    {
        Maximum,
        Deductible
    }
    
    public enum DeductibleType
    {
        IndividualAnnual,
        IndividualLifetime,
        FamilyAnnual
    }
}
