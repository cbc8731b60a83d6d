/*
 * Backs the Active Directory credential dialog. The constructor loads all users once and, for
 * Verify or Confirm logins, pre-fills the user name from the current ProviderId.
 * ValidateCredentials and AutoLogon then resolve a domain id against that list to set
 * LoggedInUser. The property setters raise change notifications so the bound view refreshes
 * OkEnabled, the error text and the fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Rallato.Common.Security;
using Brivino.Gui.Mvvm;

namespace Rallato.Security
{
    public class ActiveDirectoryLoginViewModel: BaseViewModel, IActiveDirectoryLoginViewModel
    {
        private readonly IActiveDirectoryDao _activeDirectoryDao;
        private readonly ELoginType _eLoginType;
        private readonly List<User> _staffList;

        private User _loggedInUser;
        private String _username = string.Empty;
        private String _password = string.Empty;
        private DialogResult _formResult;
        public string ErrorMessage { get; private set; } = string.Empty;

        public ActiveDirectoryLoginViewModel(
            IInvoker invoker, 
            IActiveDirectoryDao activeDirectoryDao, 
            EPermission ePermission, 
            ELoginType eLoginType, 
            string initialUser) : base(invoker)
        {
            this._activeDirectoryDao = activeDirectoryDao;
            this._eLoginType = eLoginType;
            // The list is read once, and both AutoLogon and ValidateCredentials search this
            // snapshot.
            this._staffList = this._activeDirectoryDao.GetAllUsers();
            this._loggedInUser = null;
            this.DialogCaption = "Active Directory Password - " + this._activeDirectoryDao.GetSecurityRightDescription(ePermission);
            //echo the current user to the username field if requested. 
            if (eLoginType == ELoginType.Verify || eLoginType == ELoginType.Confirm)
            {
                // Falls back to empty when no user has the given ProviderId.
                _username = this._staffList.FirstOrDefault(s => s.ProviderId == initialUser)?.ExternalName ?? string.Empty;
            }
        }

        public bool ValidateCredentials()
        {
            // Nothing is sent to the domain while the user name is blank or whitespace.
            if (OkEnabled)
            {
                string message;
                string loggedInGuid = this._activeDirectoryDao.ValidateCredentials(_username, _password, out message);
                // Both ids are compared in upper case, so a difference in letter case alone does
                // not prevent a match.
                this._loggedInUser = this._staffList.FirstOrDefault(staff => (staff.ExternalId.ToUpper() == loggedInGuid?.ToUpper()));
                if (this._loggedInUser != null)
                {
                    this.FormResult = DialogResult.OK;
                    return true;
                }
                else
                {
                    // On failure the password is cleared and FormResult is reset to None, so
                    // ExecuteLogin takes no user from this attempt.
                    this.ShowError = true;
                    this.ErrorMessage = message ?? string.Empty; 
                    this.Password = string.Empty;
                    NotifyPropertyChanged(nameof(ShowError));
                    NotifyPropertyChanged(nameof(ErrorMessage));
                    this.FormResult = DialogResult.None;
                }
            }

            return false;
        }

        public bool ShouldInitialLogonVerify(EPermission permission)
        {
            return this._activeDirectoryDao.GetVerifyRights().Contains(permission);
        }

        public void AutoLogon()
        {
            var loggedInGuid = this._activeDirectoryDao.GetWindowsUserGuid();
            // A blank Windows id leaves LoggedInUser null, so ExecuteLogin falls through to the
            // dialog.
            if (string.IsNullOrWhiteSpace(loggedInGuid))
            {
                return;
            }

            this._loggedInUser = this._staffList.FirstOrDefault(staff => (staff.ExternalId.ToUpper() == loggedInGuid.ToUpper()));
        }

        public string UserName
        {
            get { return this._username; }
            set 
            { 
                this._username = value ?? string.Empty;
                NotifyPropertyChanged(nameof(UserName));
                // OkEnabled depends only on the user name, so its notification is raised here and
                // not in the Password setter.
                NotifyPropertyChanged(nameof(this.OkEnabled));
            }
        }

        public string Password
        {
            get { return this._password; }
            set 
            { 
                this._password = value ?? string.Empty;
                NotifyPropertyChanged(nameof(Password));
            }
        }

        public string DialogCaption { get; set; }

        public DialogResult FormResult
        {
            get { return this._formResult; }
            set
            {
                this._formResult = value;
                // Cancelling clears both fields through their setters, which notifies the view.
                if (this._formResult == DialogResult.Cancel)
                {
                    this.UserName = string.Empty;
                    this.Password = string.Empty;
                }
            }
        }

        public bool OkEnabled => !String.IsNullOrWhiteSpace(this._username);

        public User LoggedInUser
        {
            get { return this._loggedInUser; }
            private set { this._loggedInUser = value ?? new User(); }
        }

        /// <summary>
        /// Editing the user name is disabled only for Confirm logins.
        /// </summary>
        public bool EditUserEnabled => !(this._eLoginType == ELoginType.Confirm);

        public bool ShowError { get; private set; }
    }
}
