/*
 * Declares password and rights checks, which PasswordCheckService forwards to the static Password
 * class. The CheckRights overloads add a startup value and then an out user id.
 */
using Rallato.Common.Security;

namespace Pelnero.Common.DataAccess
{
	public interface IPasswordCheckService
	{
		#region Public methods

		bool Enabled();

		bool CheckRights(EPermission eRight);

		bool CheckRights(EPermission eRight, short startup);

		bool CheckRights(EPermission eRight, short startup, out string UserId);

		string GetLoggedUserId();

		bool DoesUserHaveRight(string a_UserId, EPermission eRight);

		bool CanDeleteUser(string userId, UserType type);

		#endregion Public methods
	}
}
