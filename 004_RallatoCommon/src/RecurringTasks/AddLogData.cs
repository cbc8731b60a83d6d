/*
 * Callback that receives one log entry with its level and text.
 */
namespace Rallato.Common.RecurringTasks
{
    public delegate void AddLogData(ELogLevel logLevel, string logDetail);
}
