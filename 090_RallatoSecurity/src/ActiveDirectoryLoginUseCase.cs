/*
 * Runs an Active Directory login. ExecuteLogin builds a view model, tries silent auto logon when
 * that is allowed, and otherwise shows the credential dialog; it returns the chosen user's
 * ProviderId. ValidateCredentials does the same domain check without any UI.
 */
using System.Collections.Generic;
using System.Linq;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Rallato.Common.Security;
using Brivino.Gui.Mvvm;

namespace Rallato.Security
{
    public class ActiveDirectoryLoginUseCase
    {
        private IView<IActiveDirectoryLoginViewModel> _view;
        private IActiveDirectoryDao _activeDirectoryDao;

        public ActiveDirectoryLoginUseCase(IView<IActiveDirectoryLoginViewModel> view, IActiveDirectoryDao activeDirectoryDao)
        {
            this._view = view;
            this._activeDirectoryDao = activeDirectoryDao;
        }

        public string ExecuteLogin(string currentUser, EPermission ePermission, ELoginType loginType)
        {
            IActiveDirectoryLoginViewModel viewModel = GetViewModel(currentUser, ePermission, loginType);

            // Auto logon is tried only when all three hold: it is enabled in storage, this is the
            // initial login, and the requested permission is not one of those that must always be
            // verified. In every other case the dialog is shown.
            if (this._activeDirectoryDao.IsAutoLogonEnabled() && loginType == ELoginType.Initial && !viewModel.ShouldInitialLogonVerify(ePermission))
            {
                viewModel.AutoLogon();
            }

            User staff = viewModel.LoggedInUser;

            if (staff == null)
            {
                this._view.View(viewModel);

                if (viewModel.FormResult == System.Windows.Forms.DialogResult.OK)
                {
                    staff = viewModel.LoggedInUser;
                }
            }

            // An empty string, not null, tells callers such as ShowLogin that the login was
            // cancelled or failed.
            return staff?.ProviderId ?? string.Empty;
        }
        
        /// <summary>
        /// Returns the ProviderId of the user mapped to the account that was validated by the domain.
        /// </summary>
        public string ValidateCredentials(string username, string password)
        {
            string errorMessage;
            string result = this._activeDirectoryDao.ValidateCredentials(username, password, out errorMessage);
            if (result != null)
            {
                List<User> allUsers = this._activeDirectoryDao.GetAllUsers();
                if (allUsers == null)
                {
                    return null;
                }

                // The domain id is matched to ExternalId case-sensitively, unlike the upper-cased
                // comparison in the view model. No match yields null.
                return allUsers.FirstOrDefault(s => s.ExternalId == result)?.ProviderId;
            }

            return null;
        }

        protected virtual IActiveDirectoryLoginViewModel GetViewModel(string currentUser, EPermission ePermission, ELoginType eLoginType)
        {
            return new ActiveDirectoryLoginViewModel(this._view, this._activeDirectoryDao, ePermission, eLoginType, currentUser);
        }
    }
}
