/*
 * Parameterless callback that a running task calls to check in.
 */
namespace Rallato.Common.RecurringTasks
{
    public delegate void LifePulse();
}
