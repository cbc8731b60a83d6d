/*
 * Declares two runs of the update manager, one optionally limited to critical updates, each
 * returning an int.
 */
namespace TallaZa.Interfaces
{
    public interface IUpdateManagerLauncher
    {
        int RunMustInstallUpdates();

        int RunAutoInstallUpdates(bool isCriticalOnly);
    }
}
