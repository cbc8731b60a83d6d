using System.Collections.Generic;
using System.Security.Principal;
using Pelnero.Common.Entities;

namespace Rallato.Security
{
    /// <summary>
    /// DTO to be used to import Active Directory settings.
    /// </summary>
	public interface IActiveDirectoryUserDTO
	{
        /// <summary>
        /// Domain value that's being set.
        /// </summary>
        string Domain { get; }

        /// <summary>
        /// Auto Logon of the staff.
        /// </summary>
        bool AutoLogon { get; }

        /// <summary>
        /// Users being imported.
        /// </summary>
		List<User> Users { get; }
	}
}
