namespace ReportManager.PAImportUtility.Models
{
    /// <summary>
    /// The utility's exit code; Report Manager treats 0 (Ok) as done.
    /// </summary>
    public enum ImportResult
    {
        Ok = 0,
        Postpone = 1,
        DoNotImport = 2,
    }
}
