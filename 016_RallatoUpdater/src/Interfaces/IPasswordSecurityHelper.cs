/*
 * Checks the user's updater rights, a numbered permission, and tutor mode.
 */
namespace Rallato.Updater.Interfaces
{
    public interface IPasswordSecurityHelper
    {
        bool CheckUpdaterRights();
        bool CheckUpdatePermission(short permission);
        bool IsTutorMode();
    }
}
