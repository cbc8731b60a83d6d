/*
 * Permission checks for the logged-in user or a given user id, plus a startup-time check and a
 * test for whether passwords are enabled.
 */
namespace Rallato.Common.Security
{
    public interface IPermissionsUseCase
    {
        bool ArePasswordsEnabled();

        bool CheckPermissions(EPermission permission);

        bool CheckPermissionsDuringProgramStartup(EPermission permission);

        string GetLoggedInUser();

        bool DoesUserHaveRight(string userId, EPermission permission);

        bool CanDeleteUser(string userId, UserType type);
    }
}
