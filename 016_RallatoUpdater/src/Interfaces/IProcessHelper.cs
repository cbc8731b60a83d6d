/*
 * Stops, finds or ends processes; stop methods report through processFound whether a match
 * existed.
 */
namespace Rallato.Updater.Interfaces
{
    public interface IProcessHelper
    {
        void KillCurrentProcess();
        bool StopProcess(string processName, out bool processFound);
        bool IsProcessRunning(string processName);
        bool StopProcessSpecial(string processName, out bool processFound);
    }
}
