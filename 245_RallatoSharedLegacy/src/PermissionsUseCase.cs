using Rallato.Common.Security;

namespace Rallato.Shared.Legacy
{
	/// <summary>
	/// Implements the IPermissionsUseCase interface by using the old 
	/// Win32-based security/password DLLs.
	/// This class is a "wrapper" that exposes new C# methods in terms of 
	/// calling old Win32 methods.
	/// </summary>
	public class PermissionsUseCase : IPermissionsUseCase
	{
		public bool CheckPermissions ( EPermission permission )
		{
			return Password.CheckRights(permission);
		}

		public bool CheckPermissionsDuringProgramStartup ( EPermission permission )
		{
			// Passes one as the startup flag so the DLL knows the check is made while the program
			// is starting.
			return Password.CheckRights(permission, 1);
		}

		public bool CanDeleteUser(string userId, UserType type)
		{
			// Returns true also when no passwords exist, per Password.CanDeleteUser.
			return Password.CanDeleteUser(userId, type);
		}

		public string GetLoggedInUser()
		{
			return Password.GetLoggedUserId();
		}

		public bool DoesUserHaveRight(string userId, EPermission permission)
		{
			return Password.DoesUserHaveRight(userId, permission);
		}

		public bool ArePasswordsEnabled()
		{
			return Password.Enabled();
		}
	}
}
