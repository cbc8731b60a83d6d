namespace Rallato.Document.CommonUtils.HelperForms
{
    /// <summary>Which pages the select pages form chose.</summary>
    public enum SelectPagesResult
    {
        All,
        Current,
        Range
    }

    /// <summary>Outcome of saving a changed document that other attachments share (DivergeDocumentForm).</summary>
    public enum EDivergeDocumentResult
    {
        Undefined,
        CancelOperation,
        SaveFailed,
        NotLinked_JustSave,
        SavedChangesForAll,
        SavedAsNewDocument,
        Relink_JustConsolidated,
        Relink_SingleDocAttachedAfter_Diverged,
        Diverge_FailedToDiverge
    }
}
