/*
 * Provides the identifier of the module that raises tracking events.
 */
namespace Pelnero.Tracing.EventTracking.Pelnero
{
    public interface IModuleService
    {
        string GetModuleId();
    }
}
