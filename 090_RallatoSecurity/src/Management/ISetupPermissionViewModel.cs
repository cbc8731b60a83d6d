using System.Collections.Generic;
using System.ComponentModel;
using Rallato.Common.Security;

namespace Rallato.Security.Management
{
    /// <summary>
    /// Provides base functionality for setting up permissions;
    /// </summary>
	public interface ISetupPermissionViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Gets a list of ALL the permission rights.
		/// </summary>
		List<IUserRightEntry> AllPermissions { get; }

		/// <summary>
		/// Gets the list of granted permissions.
		/// </summary>
		List<IUserRightEntry> Permissions { get; }

		/// <summary>
		/// Add Permission to the list of Permissions.
		/// </summary>
		/// <param name="perm">Permission entry to add.</param>
		void AddPermission(IUserRightEntry perm);

		/// <summary>
		/// Removes Permission from the list of permissions;
		/// </summary>
		/// <param name="perm">Permission to be removed.</param>
		void RemovePermission(IUserRightEntry perm);

		/// <summary>
		/// Gets/Sets whether changes have been made to the permissions since the last save.
		/// </summary>
		bool IsDirty { get; set; }

        /// <summary>
        /// Refreshes checked list box from the view model.    
        /// </summary>        
        /// <param name="rightsList">Rights list.</param>
        /// <param name="anotherUserWasSelected"></param>
	    void ApplyPermissions(List<IUserRightEntry> rightsList, bool anotherUserWasSelected);
	}
}
