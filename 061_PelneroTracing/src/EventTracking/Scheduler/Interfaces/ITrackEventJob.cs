/*
 * A tracking job with a single synchronous Execute entry point.
 */
namespace Pelnero.Tracing.EventTracking.Scheduler.Interfaces
{
    public interface ITrackEventJob
    {
        void Execute();
    }
}
