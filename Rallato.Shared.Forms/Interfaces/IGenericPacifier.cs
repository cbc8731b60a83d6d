namespace Rallato.Shared.Interfaces
{
    /// <summary>
    /// A "please wait" window with a progress bar, shown while a long job runs on the caller's thread.
    /// </summary>
    public interface IGenericPacifier
    {
        void Start();

        void ReportProgressPercentage(int percent);

        void End();
    }
}
