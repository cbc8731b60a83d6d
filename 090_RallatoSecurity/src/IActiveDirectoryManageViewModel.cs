/*
 * Declares what an Active Directory setup view binds to: users and selection, the domain with its
 * validity and error, change tracking, enablement flags, auto-logon and the dialog result. It also
 * has actions to clear the selection, validate a user and import a configuration, and
 * PropertyChanged refreshes bound controls.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Pelnero.Common.Entities;

namespace Rallato.Security
{
	public interface IActiveDirectoryManageViewModel 
	{
        List<User> UserList { get; }

        List<object> Selected { get; set; }

        string DomainName { get; set; }

	    bool DomainValid { get; }

	    bool IsChanged { get; set; }

		bool CanEdit { get; }

		bool OkEnabled { get; }

		bool AutoLoginVisible { get; }

        string ErrorProviderMessage { get; }

        string MessageBoxNotifyText { get; }

		string DialogTitle { get; }

		bool AutoLogon { get; set; }

		DialogResult DialogResult { get; set; }

	    string DomainError { get; }

		void ClearSelected();

        void ValidateUser(object staff);

		void ImportConfiguration();

        event PropertyChangedEventHandler PropertyChanged;
	}
}
