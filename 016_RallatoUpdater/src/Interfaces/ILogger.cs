/*
 * Logs messages, optionally with extra spacing, and exposes its file name.
 */
namespace Rallato.Updater.Interfaces
{
    public interface ILogger
    {
        void Close();
        void LogThis(string msg, bool addMoreSpacing = false);
        
        string LogFileName { get; }
    }
}
