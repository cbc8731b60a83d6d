namespace Rallato.Shared
{
    /// <summary>
    /// Takes one line of a job's log (262's procedure code replacement and provider inactivation; 278 hands
    /// in a logger that sends each line to the legacy window).
    /// </summary>
    public interface ISimpleLogger
    {
        void LogMessage(string message);
    }
}
