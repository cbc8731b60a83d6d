namespace Rallato.Security
{
	using System.Text;
	using Common.Security;

	/// <summary>
	/// Entry points for directory sign-on: login, management, and disabling.
	/// </summary>
	public interface IActiveDirectoryController
	{
		string AuthOnlyLogin(string adUserName, string password);

		/// <summary>
		/// Disables the Active Directory sign on. 
		/// </summary>
		/// <param name="clearFlag">The clear flag passed on when disabling.</param>
		bool Disable(bool clearFlag);

		string Login(string currentUser, EPermission ePermission, ELoginType loginType);

		void Manage();

		/// <summary>
		/// The user name is returned through the supplied buffer.
		/// </summary>
		bool ShowLogin(int loginType, int securityRight, StringBuilder userNameBuffer);

		void DisableUtility();
	}
}
