namespace Rallato.Common.Documents
{
    /// <summary>
    /// Invalid is 0, so an unset entity type is rejected rather than read as Patient.
    /// </summary>
    public enum EAttachmentEntityType : int
    {
        Invalid = 0,
        Patient,
        Provider,
        Employer,
        DentalCarrier,
        MedicalCarrier,
        ByReferral,
        ToReferral,
        Unfiled,
        EBillReport,
        Current,
        // An EOB filed for the claim's insurance as well as for its patient (214)
        Subscriber,
    }
}
