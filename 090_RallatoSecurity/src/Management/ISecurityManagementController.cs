namespace Rallato.Security.Management
{
	/// <summary>
	/// This interface provides all the methods that manage the Security Permissions.
	/// </summary>
	public interface ISecurityManagementController
	{
		/// <summary>
		/// Shows the form which allows user and permissions to be administered.
		/// </summary>
		void ManageUserSecurityPermissions();

		/// <summary>
		/// Shows the password options for the specified user.
		/// </summary>
		/// <param name="userId">The user whose password options are shown.</param>
		void ShowPasswordOptions(string userId);
	}
}
