namespace Rallato.Common.Reports
{
    /// <summary>
    /// Check database status of report (the one not being generated but printed, viewed, etc) to see what action can be taken: 
    /// Created - just created, generation was requested
    /// Pending - generation thread is queued
    /// Generating - generation thread is running
    /// Generated - generation thread finished successfully
    /// Deleted - row deleted once report is printed (or viewed?)
    /// Archived - report is deleted from the database and stored in document center
    /// GenerationError - Error while generating report, see server log file for problem
    /// </summary>
    public enum EEnhancedReportStatus : byte
    {
        /// <summary>
        /// Invalid is zero. The summary lists Pending, but there is no such member here; the values
        /// run 1 to 6 in lifecycle order.
        /// </summary>
        Invalid = 0,
        Created = 1,
        Generating = 2,
        Generated = 3,
        Deleted = 4,
        Archived = 5,
        GenerationError = 6,
    }
}
