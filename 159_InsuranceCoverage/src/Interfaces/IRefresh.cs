/*
 * Contract for refreshing from a patient, a subscriber and a carrier passed together.
 */
using InsuranceCoverage.Models;

namespace InsuranceCoverage.Interfaces
{
    public interface IRefresh
    {
        void Refresh( InsurancePatient patient, InsuranceSubscriber subscriber, InsuranceCarrier carrier );
    }
}
