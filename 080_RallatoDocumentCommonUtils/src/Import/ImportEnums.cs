namespace Rallato.Document.CommonUtils.Import
{
    /// <summary>How a scanner acquires (stored per device under SAMODE; 0 means not yet chosen).</summary>
    public enum EScannerAcquireMode
    {
        Unknown,
        UseQuickScan,
        UseOEMScan,
        UseFileWatcher
    }

    /// <summary>Outcome of filing acquired documents.</summary>
    public enum EDocumentAcquisitionResult
    {
        Undefined,
        Success,
        SuccessCreated,
        UserCanceled,
        Failure
    }
}
