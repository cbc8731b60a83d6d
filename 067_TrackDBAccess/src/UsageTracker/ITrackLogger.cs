/*
 * Sink for tracker diagnostic messages, such as WindowsEventLogger.
 */
namespace UsageTracker
{
    public interface ITrackLogger
    {
        void WriteToLog(string message);
    }
}
