namespace Rallato.UsageTracker
{
    /// <summary>
    /// Tells whether a client process is still running, so that sessions of exited processes are dropped.
    /// </summary>
    public interface IProcessValidator
    {
        bool ProcessExists(int pid);
    }
}
