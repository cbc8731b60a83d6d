/*
 * Reports whether passwords are enabled.
 */
namespace Pelnero.Tracing.JobScheduler.Jobs.Interfaces
{
    public interface IProviderAccountService
    {
        bool ArePasswordsEnabled();
    }
}
