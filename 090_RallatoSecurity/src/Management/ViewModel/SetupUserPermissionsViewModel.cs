using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Rallato.Common.Controls.Core;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.Progress;
using Rallato.Common.Security;
using Rallato.ThemeEngine;

namespace Rallato.Security.Management.ViewModel
{
	/// <summary>
	/// The user permissions window's model: the staff (admin.provider_view with their account state), the
	/// rights catalogue, the picked user's granted rights (kept per user until saved through
	/// admin.sp_assignsecurityrights), the password-expired flags and the Active Directory names.
	/// </summary>
	public class SetupUserPermissionsViewModel : ISetupUserPermissionsViewModel
	{
		private const string Caption = "Security Management";
		private readonly IActiveDirectoryDao _dao;
		private readonly List<User> _allUsers;
		private readonly string _domain;
		private User _selectedUser;
		private bool _isDirty;
		private bool _externalUsersAreVisible;

		public SetupUserPermissionsViewModel(IActiveDirectoryDao dao, IThemeManager themeManager)
		{
			_dao = dao;
			ThemeManager = themeManager;
			AllPermissions = dao.GetAllRights();
			_allUsers = dao.GetAllUsers();
			_domain = dao.GetCurrentDomain();
			StaffLimitFeatureFlipperEnabled = dao.GetStaffLimitFlag();
			(themeManager as ThemeManager)?.GetThemes<PermissionTemplate>();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public List<IUserRightEntry> AllPermissions { get; }

		public List<IUserRightEntry> Permissions => _selectedUser?.CurrentPermissions ?? new List<IUserRightEntry>();

		public List<User> AllUsers => _allUsers;

		/// <summary>The external staff are listed only while ExternalUsersAreVisible.</summary>
		public List<User> Users => _allUsers.Where(u => _externalUsersAreVisible || (u.Type != EProviderType.ExternalDentist && u.Type != EProviderType.ExternalDentalAssistant)).ToList();

		public User SelectedUser
		{
			get { return _selectedUser; }
			set
			{
				_selectedUser = value;
				RefreshPermissionChecks();
				Notify(nameof(SelectedUser), nameof(ProviderId), nameof(ProviderName), nameof(ExternalName), nameof(AdminPermissionSet));
			}
		}

		public string ProviderId => _selectedUser?.ProviderId ?? string.Empty;

		public string ProviderName => _selectedUser?.Name_LFM ?? string.Empty;

		public string ExternalName => _selectedUser?.ExternalName ?? string.Empty;

		/// <summary>Passwords need a user who holds the administrator rights.</summary>
		public bool OkEnabled => _allUsers.Any(u => u.IsAdmin);

		public string ErrorMessage => OkEnabled ? string.Empty : "At least one user must have the administrator rights.";

		public bool AdminPermissionSet => _selectedUser?.IsAdmin ?? false;

		public string ValidationMessage { get; private set; } = string.Empty;

		public bool ShowUserValidationIcon => _selectedUser?.ErrorState == EActiveDirectoryErrorState.NotValid;

		public bool AreActiveDirectoryControlsOn => !string.IsNullOrWhiteSpace(_domain);

		public IThemeManager ThemeManager { get; }

		public bool StaffLimitFeatureFlipperEnabled { get; }

		public bool ExternalUsersAreVisible
		{
			get { return _externalUsersAreVisible; }
			set
			{
				_externalUsersAreVisible = value;
				Notify(nameof(ExternalUsersAreVisible));
			}
		}

		public EUserFilter UserFilter => _externalUsersAreVisible ? EUserFilter.PrimarySecondaryStaffExternal : EUserFilter.PrimarySecondaryStaff;

		public List<IProviderControlData> GetData()
		{
			return Users.Cast<IProviderControlData>().ToList();
		}

		public bool IsDirty
		{
			get { return _isDirty; }
			set
			{
				_isDirty = value;
				Notify(nameof(IsDirty));
			}
		}

		public void AddPermission(IUserRightEntry perm)
		{
			perm.Checked = true;
			if (_selectedUser == null)
				return;
			_selectedUser.AddPermission(perm);
			IsDirty |= _selectedUser.IsDirty;
			RefreshAdminStatus();
		}

		public void RemovePermission(IUserRightEntry perm)
		{
			perm.Checked = false;
			if (_selectedUser == null)
				return;
			_selectedUser.RemovePermission(perm);
			IsDirty |= _selectedUser.IsDirty;
			RefreshAdminStatus();
		}

		/// <summary>
		/// The user's own rights, shown when the user is picked, change nothing; a template or a copy
		/// becomes the user's rights.
		/// </summary>
		public void ApplyPermissions(List<IUserRightEntry> rightsList, bool anotherUserWasSelected)
		{
			if (!anotherUserWasSelected && _selectedUser != null)
			{
				foreach (var right in AllPermissions)
				{
					if (rightsList.Any(r => r.Permission == right.Permission))
						_selectedUser.AddPermission(right.Clone());
					else
						_selectedUser.RemovePermission(right);
				}
				IsDirty |= _selectedUser.IsDirty;
			}
			RefreshPermissionChecks();
		}

		public void RefreshPermissionChecks()
		{
			foreach (var right in AllPermissions)
				right.Checked = Permissions.Contains(right);
		}

		public void RefreshAdminStatus()
		{
			Notify(nameof(AdminPermissionSet), nameof(OkEnabled), nameof(ErrorMessage));
		}

		/// <summary>Every user changed since the last save is written: rights, then the directory link.</summary>
		public void Save()
		{
			foreach (var user in _allUsers.Where(u => u.IsDirty))
			{
				_dao.Save(user, user.CurrentPermissions);
				user.SetInitialState(user.CurrentPermissions);
			}
			IsDirty = false;
		}

		/// <summary>Asks whether the picked user must change the password at the next login.</summary>
		public void ChangePassword()
		{
			if (_selectedUser == null)
				return;
			var answer = MessageBox.Show("Must " + _selectedUser.Name_LFM + " (" + _selectedUser.ProviderId + ") change the password at the next login?", Caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (answer != DialogResult.Cancel)
				SaveMustChange(_selectedUser, answer == DialogResult.Yes);
		}

		public void SaveMustChange(User user, bool requirePasswordChange)
		{
			_dao.Save(user.ProviderId, requirePasswordChange);
			user.MustChange = requirePasswordChange;
		}

		/// <summary>With no administrator left, passwords can only be turned off for the practice.</summary>
		public bool DisablePasswordsPrompt()
		{
			if (MessageBox.Show(ErrorMessage + " Turn the passwords off for the practice?", Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
				return false;
			_dao.DisablePracticePasswords();
			return true;
		}

		/// <summary>Unsaved changes: Yes saves, No drops them, Cancel keeps the window open (true).</summary>
		public bool ModifiedUserCheck()
		{
			if (!IsDirty)
				return false;
			var answer = MessageBox.Show("Save the changes to the users' permissions?", Caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (answer == DialogResult.Cancel)
				return true;
			if (answer == DialogResult.Yes)
				Save();
			else
			{
				foreach (var user in _allUsers.Where(u => u.IsDirty))
					user.Restore();
				IsDirty = false;
			}
			return false;
		}

		/// <summary>The Active Directory name typed for the picked user is looked up in the practice's domain.</summary>
		public void ValidateAdUser(string userName)
		{
			if (_selectedUser == null || userName == _selectedUser.ExternalName)
				return;
			_selectedUser.ExternalName = userName;
			_selectedUser.ExternalId = string.Empty;
			_selectedUser.ErrorState = EActiveDirectoryErrorState.Undefined;
			ValidationMessage = string.Empty;
			if (!string.IsNullOrWhiteSpace(userName))
			{
				string guid = _dao.GetObjectGuidFromName(userName, _domain, out string realName);
				if (guid == null)
				{
					_selectedUser.ErrorState = EActiveDirectoryErrorState.NotValid;
					ValidationMessage = "\"" + userName + "\" is not a user of the domain " + _domain + ".";
				}
				else
				{
					_selectedUser.ExternalId = guid;
					_selectedUser.ExternalName = realName;
					_selectedUser.ErrorState = EActiveDirectoryErrorState.Valid;
				}
			}
			_selectedUser.IsDirty = true;
			IsDirty = true;
			Notify(nameof(ValidationMessage));
		}

		/// <summary>The rights of another user, picked from the list, become the picked user's.</summary>
		public bool CopyFromUser()
		{
			if (_selectedUser == null)
				return false;
			using (var form = new CopyFromUserForm(_allUsers.Where(u => u != _selectedUser)))
			{
				if (form.ShowDialog() != DialogResult.OK || form.Picked == null)
					return false;
				ApplyPermissions(form.Picked.CurrentPermissions, false);
				RefreshAdminStatus();
				return true;
			}
		}

		private void Notify(params string[] names)
		{
			foreach (var name in names)
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}

		private class CopyFromUserForm : Rallato.Shared.Forms.PickListForm
		{
			public CopyFromUserForm(IEnumerable<User> users) : base("Copy Permissions From", new Size(300, 320), false)
			{
				_list.DisplayMember = nameof(User.Name_LFM);
				_list.Items.AddRange(users.ToArray());
			}

			public User Picked => _list.SelectedItem as User;
		}
	}
}
