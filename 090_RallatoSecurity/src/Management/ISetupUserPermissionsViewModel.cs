using System.Collections.Generic;
using Pelnero.Common.Entities;
using Rallato.Common.Controls.Core;
using Rallato.Common.Interfaces.Settings;

namespace Rallato.Security.Management
{
    /// <summary>
    /// This interface provides the ability to set up the Security Permissions for each user.
    /// </summary>
    public interface ISetupUserPermissionsViewModel : ISetupPermissionViewModel, IProviderDataProvider
	{
		/// <summary>
		/// Contains a list of all the users configured.
		/// </summary>
		List<User> Users { get; }

		/// <summary>
		/// User selected in the dropdown.
		/// </summary>
		User SelectedUser { get; set; }

		/// <summary>
		/// Return ID of user selector control this data provider is responding to.
		/// </summary>
		string ProviderId { get; }

		/// <summary>
		/// Returns DisplayName of user selector control this data provider is responding to.
		/// </summary>
		string ProviderName { get; }

		/// <summary>
		/// Gets error messages to be displayed in dialog box.
		/// </summary>
		string ErrorMessage { get; }

		/// <summary>
		/// Enables/Disables ok button.
		/// </summary>
		bool OkEnabled { get; }

		/// <summary>
		/// Saves the currently selected user.
		/// </summary>
		void Save();

		/// <summary>
		/// Changes the password for the currently selected user.
		/// </summary>
		void ChangePassword();

        /// <summary>
        /// Sets settings info to tell Management dialog to display a Disable Passwords check-box
        /// </summary>
        /// <returns>Returns false if not checked</returns>
        bool DisablePasswordsPrompt();

        /// <summary>
        /// Validate new AD user. If there are problems with the selected user, the icon next to the User ID will appear
        /// </summary>
        /// <param name="userName"></param>
        void ValidateAdUser(string userName);

        /// <summary>
        /// Validate new AD user. Property sets the msg for the tool tip, so the user can understand there is an issue with the selected user.
        /// </summary>
        string ValidationMessage { get; }

        /// <summary>
        /// Get Active Directory status to verify if the controls are on/off.
        /// </summary>
        bool AreActiveDirectoryControlsOn { get; }

        /// <summary>
        /// Gets the external name currently set.
        /// </summary>
	    string ExternalName { get; }

        /// <summary>
        /// Saves the given user with the setting as to whether or not to require password change. Applies to account creation only.
        /// </summary>
        /// <param name="user"></param>
        /// <param name="requirePasswordChange"></param>
	    void SaveMustChange(User user, bool requirePasswordChange);

        /// <summary>
        /// Since we needed to open the Admin Rights, we needed to test if the user was modified
        /// to enable the buttons on the Management Dialog and save/delete the user.
        /// </summary>
        /// <returns>If the user's data was modified.</returns>
	    bool ModifiedUserCheck();

        /// <summary>
        /// Recalculates the Admin condition.
        /// </summary>
        void RefreshAdminStatus();

        /// <summary>
        /// Clears all permission check (Like when selecting a different User)
        /// </summary>
        void RefreshPermissionChecks();

        /// <summary>
        /// If an user selected has all rights, disable permission controls in the security management from being changed.
        /// </summary>
        bool AdminPermissionSet { get; }

        /// <summary>
        /// Boolean determining if the validation image should be visible next to the user.
        /// </summary>
	    bool ShowUserValidationIcon { get; }

        /// <summary>
        /// Copies user profile information from another existing user to the new user that's being created.
        /// </summary>
        /// <returns>User profile was copied successfully.</returns>
        bool CopyFromUser();

        /// <summary>
        /// Gets the theme manager used to centralize the the settings read through out the application.
        /// </summary>
        IThemeManager ThemeManager { get; }

        /// <summary>
        /// When true, the external users will appear in the UI.
        /// </summary>
	    bool ExternalUsersAreVisible { get; set; }

        /// <summary>
        /// Gets flag that determines if staff limit is on/off.
        /// </summary>
        bool StaffLimitFeatureFlipperEnabled { get; }

        /// <summary>
		/// List of all users configured and external users.
		/// </summary>
		List<User> AllUsers { get; }


	}
}
