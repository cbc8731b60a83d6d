namespace Rallato.Common.Finance
{
    /// <summary>
    /// Values are explicit, with 0 as Undefined.
    /// </summary>
    public enum EPaymentAllocationType : int
    {
        Undefined = 0,
        DoNotSplit_AttachToSpecificPatient = 1,
        DoNotSplit_AttachToFamilyAccount = 2,
        BySpecificPatient = 3,
        ByAccount = 4,
        ByMultiPatient = 5,
        // The modes of 144's credit balance allocation and split payment windows; no option stores them.
        Balance = 6,
        UndoOffsetAdjustments = 7,
        FifoToProvider = 8,
        ProviderPriority = 9,
        PatientFamilyMemberInsurance = 10
    }
}
