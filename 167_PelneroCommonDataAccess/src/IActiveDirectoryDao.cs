/*
 * Declares the contract for directory-backed users and rights: reading the domain, users and
 * rights, validating domains, credentials and object names, and saving users, rights and logon
 * settings. Several lookups hand back a second result through an out parameter.
 */
using Pelnero.Common.Entities;
using Rallato.Common.Security;
using System.Collections.Generic;

namespace Pelnero.Common.DataAccess
{
    public interface IActiveDirectoryDao
    {
        string GetCurrentDomain();

        string GetSerialNumber();

        List<User> GetAllUsers();

        bool IsAutoLogonEnabled();

        string GetSecurityRightDescription(EPermission ePermission);

        List<IUserRightEntry> GetAllRights();

        List<EPermission> GetVerifyRights();

        /// <summary>
        /// Returns a success flag and passes any error text back through domainError.
        /// </summary>
        bool ValidateDomain(string domainName, out string domainError);

        string GetObjectGuidFromName(string commonName, string ldapDomain, out string serverCommonName);

        bool GetObjectNameFromGuid(string guid, string ldapDomain, out string commonName);

        string ValidateCredentials(string user, string pass, out string error);

        string ValidateInHouseCredentials(string user, string pass, out string error);

        /// <summary>
        /// The three Save overloads differ only by parameters: domain with staff list, one user
        /// with rights, or a user id with a password-change flag.
        /// </summary>
        void Save(string domainName, List<User> staffList, bool autoLogon);

        bool Save(User user, List<IUserRightEntry> rights);

        void Save(string userId, bool requirePasswordChange);

        void Disable(bool clearFlag);

        string GetWindowsUserGuid();

        void DisablePracticePasswords();

        bool IsErxActive();

        bool GetStaffLimitFlag();
    }
}
