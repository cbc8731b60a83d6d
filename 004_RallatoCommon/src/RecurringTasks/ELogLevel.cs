/*
 * Log levels numbered from Error at 0 up to Trace5 at 7.
 */
namespace Rallato.Common.RecurringTasks
{
    public enum ELogLevel
    {
        Error = 0,
        InfoDetail,
        Warning,
        Trace1,
        Trace2,
        Trace3,
        Trace4,
        Trace5,
    }
}
