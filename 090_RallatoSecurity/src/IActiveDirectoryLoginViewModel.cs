/*
 * Declares what a login dialog binds to: editable credentials and caption, flags for the OK
 * button, user editing and errors, a credential check, auto-logon, the resulting user and dialog
 * result, and change notification.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Pelnero.Common.Entities;
using Rallato.Common.Security;

namespace Rallato.Security
{
    public interface IActiveDirectoryLoginViewModel
    {
        string UserName { get; set; }
        string Password { get; set; }
        string DialogCaption { get; set; }
        bool ValidateCredentials();
        DialogResult FormResult { get; set; }
        User LoggedInUser { get; }
        void AutoLogon();
        bool OkEnabled { get; }
        bool EditUserEnabled { get; }
        bool ShowError { get; }
        string ErrorMessage { get; }
        bool ShouldInitialLogonVerify(EPermission permission);
        event PropertyChangedEventHandler PropertyChanged;
    }
}
