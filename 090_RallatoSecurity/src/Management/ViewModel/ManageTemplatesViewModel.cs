using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Pelnero.DataAccess.Faircom;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.Security;
using Rallato.ThemeEngine;

namespace Rallato.Security.Management.ViewModel
{
    /// <summary>
    /// The permission templates dialog's model: every right of the practice (admin.sp_getsecurityrights),
    /// ticked as the template being edited grants them.
    /// </summary>
    public class ManageTemplatesViewModel : ISetupPermissionViewModel
    {
        private bool _isDirty;

        public ManageTemplatesViewModel(ActiveDirectoryDao dao, IThemeManager manager)
        {
            AllPermissions = dao.GetAllRights();
            Permissions = new List<IUserRightEntry>();
            // The dialog lists the saved templates of the theme manager it is handed.
            (manager as ThemeManager)?.GetThemes<PermissionTemplate>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public List<IUserRightEntry> AllPermissions { get; }

        public List<IUserRightEntry> Permissions { get; private set; }

        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsDirty)));
            }
        }

        public void AddPermission(IUserRightEntry perm)
        {
            perm.Checked = true;
            if (!Permissions.Contains(perm))
                Permissions.Add(perm);
            IsDirty = true;
        }

        public void RemovePermission(IUserRightEntry perm)
        {
            perm.Checked = false;
            Permissions.Remove(perm);
            IsDirty = true;
        }

        /// <summary>
        /// The given rights become the ticked ones; a template just picked is not a change.
        /// </summary>
        public void ApplyPermissions(List<IUserRightEntry> rightsList, bool anotherUserWasSelected)
        {
            foreach (var right in AllPermissions)
                right.Checked = rightsList.Any(r => r.Permission == right.Permission);
            Permissions = AllPermissions.Where(r => r.Checked).ToList();
            IsDirty = false;
        }
    }
}
