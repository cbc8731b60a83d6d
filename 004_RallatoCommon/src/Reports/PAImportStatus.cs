/*
 * Import progress states as an int, running from None at 0 to Finished at 3.
 */
namespace Rallato.Common.Reports
{
    public enum PAImportStatus : int
    {
        None = 0,
        InProgress = 1,
        Canceled = 2,
        Finished = 3
    }
}
