using System.Linq;
using Pelnero.DataAccess.Faircom;
using Rallato.Security.Management.UI;
using Rallato.Security.Management.ViewModel;
using Rallato.ThemeEngine;

namespace Rallato.Security.Management
{
	/// <summary>
	/// Opens the user permissions window (278's ManageUserPermissions) on the practice's staff, their
	/// rights and the permission templates (themes of the key "PermissionTemplates").
	/// </summary>
	public class SecurityManagementController : ISecurityManagementController
	{
		public static ISecurityManagementController Make()
		{
			return new SecurityManagementController();
		}

		public void ManageUserSecurityPermissions()
		{
			new ManageUserPermissionsForm().View(MakeViewModel());
		}

		public void ShowPasswordOptions(string userId)
		{
			var vm = MakeViewModel();
			vm.SelectedUser = vm.AllUsers.FirstOrDefault(u => u.ProviderId == userId);
			vm.ChangePassword();
		}

		private static SetupUserPermissionsViewModel MakeViewModel()
		{
			return new SetupUserPermissionsViewModel(new ActiveDirectoryDao(new ConnectionDao()), new ThemeManager(new ThemeDataAccess(), "PermissionTemplates"));
		}
	}
}
