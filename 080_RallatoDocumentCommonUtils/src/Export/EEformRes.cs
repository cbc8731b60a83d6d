namespace Rallato.Document.CommonUtils.Export
{
    /// <summary>The outcome of saving a document's pages for an electronic attachment (SaveToFileForEAttachment).</summary>
    public enum EEformRes
    {
        rSUCCESS = 0,
        rPARTIAL_SUCCESS,
        rUNSUCCESSFUL,
        rNO_DATA
    }
}
