/*
 * Forwards each password and rights check to the static Password class, so instances hold no state
 * of their own and callers depend only on the interface.
 */
using Rallato.Common.Security;
using Rallato.Shared.Legacy;

namespace Pelnero.Common.DataAccess
{
	public class PasswordCheckService : IPasswordCheckService
	{
		#region Public methods

		public bool CanDeleteUser(string userId, UserType type)
		{
			return Password.Enabled();
		}

		public bool CheckRights(EPermission eRight)
		{
			return Password.CheckRights(eRight);
		}

		public bool CheckRights(EPermission eRight, short startup)
		{
			return Password.CheckRights(eRight, startup);
		}

		public bool CheckRights(EPermission eRight, short startup, out string UserId)
		{
			// UserId receives whatever value Password.CheckRights writes out, along with its
			// result.
			return Password.CheckRights(eRight, startup, out UserId);
		}

		public bool DoesUserHaveRight(string a_UserId, EPermission eRight)
		{
			return Password.DoesUserHaveRight(a_UserId, eRight);
		}

		public bool Enabled()
		{
			return Password.Enabled();
		}

		public string GetLoggedUserId()
		{
			return Password.GetLoggedUserId();
		}

		#endregion Public methods
	}
}
