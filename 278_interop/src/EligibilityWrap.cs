/*
 * Requests eligibility for a patient, with or without a provider id, and returns 1 when
 * RequestEligibility returns true and 0 otherwise.
 */
using DxConnectApi;

public class EligibilityWrap
{
    public int LaunchEligibility(int patientId, string providerId)
    {
        return new Eligibility(patientId, providerId).RequestEligibility() ? 1 : 0;
    }

    public int LaunchEligibility(int patientId)
    {
        return new Eligibility(patientId).RequestEligibility() ? 1 : 0;
    }
}
