/*
 * Asynchronous counterpart of ITrackEventJob that returns a Task to await.
 */
using System.Threading.Tasks;

namespace Pelnero.Tracing.EventTracking.Scheduler.Interfaces
{
    public interface ITrackEventJobAsync
    {
        Task ExecuteAsync();
    }
}
