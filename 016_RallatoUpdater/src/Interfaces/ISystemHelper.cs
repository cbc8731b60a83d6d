/*
 * Tells whether the process runs under the system account.
 */
namespace Rallato.Updater.Interfaces
{
    public interface ISystemHelper
    {
        bool IsRunningAsSystem();
    }
}
