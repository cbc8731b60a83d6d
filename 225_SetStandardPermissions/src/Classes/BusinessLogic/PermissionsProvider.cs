using Microsoft.Win32;
using SetStandardPermissions.Classes.Interfaces;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace SetStandardPermissions.Classes.BusinessLogic
{
    /// <summary>
    /// Sets the standard ACLs on folders and registry keys; in inherit mode the folders' contents are
    /// reset to inherit from them.
    /// </summary>
    public class PermissionsProvider
    {
        private const InheritanceFlags AllChildren = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;

        private readonly ILogger _logger;
        private readonly bool _isInheritMode;

        public List<string> FailedIdentitiesNames { get; } = new List<string>();

        public PermissionsProvider(ILogger logger, bool isInheritMode)
        {
            _logger = logger;
            _isInheritMode = isInheritMode;
        }

        private static SecurityIdentifier Sid(WellKnownSidType type) => new SecurityIdentifier(type, null);

        /// <summary>
        /// Authenticated users and the Users group get full control of the HKLM key and its subkeys.
        /// </summary>
        public void AssignPermissions(string regKey)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(regKey, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.ChangePermissions | RegistryRights.ReadKey))
            {
                if (key == null)
                {
                    throw new IOException($"Registry key not found: HKLM\\{regKey}");
                }
                var security = key.GetAccessControl();
                foreach (var sid in new[] { Sid(WellKnownSidType.AuthenticatedUserSid), Sid(WellKnownSidType.BuiltinUsersSid) })
                {
                    security.AddAccessRule(new RegistryAccessRule(sid, RegistryRights.FullControl, InheritanceFlags.ContainerInherit, PropagationFlags.None, AccessControlType.Allow));
                }
                key.SetAccessControl(security);
            }
        }

        /// <summary>
        /// Guests and anonymous logins are denied; authenticated users and the Users group may modify.
        /// A root folder gets the rights for itself only.
        /// </summary>
        public void AssignPermissions(DirectoryInfo directory, bool isRootFolder)
        {
            var inherit = isRootFolder ? InheritanceFlags.None : AllChildren;
            var security = directory.GetAccessControl();
            foreach (var sid in new[] { Sid(WellKnownSidType.BuiltinGuestsSid), Sid(WellKnownSidType.AnonymousSid) })
            {
                security.AddAccessRule(new FileSystemAccessRule(sid, FileSystemRights.FullControl, inherit, PropagationFlags.None, AccessControlType.Deny));
            }
            foreach (var sid in new[] { Sid(WellKnownSidType.AuthenticatedUserSid), Sid(WellKnownSidType.BuiltinUsersSid) })
            {
                security.AddAccessRule(new FileSystemAccessRule(sid, FileSystemRights.Modify | FileSystemRights.Synchronize, inherit, PropagationFlags.None, AccessControlType.Allow));
            }
            directory.SetAccessControl(security);
            if (_isInheritMode && !isRootFolder)
            {
                ForceInheritance(directory);
            }
        }

        /// <summary>
        /// Only the Administrators group's members, one by one, and the System account keep access.
        /// False when a member could not be added; its name is kept in FailedIdentitiesNames.
        /// </summary>
        public bool AssignDbCopyForBackupPermissions(DirectoryInfo directory)
        {
            directory.Create();
            var security = NewProtectedSecurity(Sid(WellKnownSidType.LocalSystemSid));
            FailedIdentitiesNames.Clear();
            using (var context = new PrincipalContext(ContextType.Machine))
            using (var admins = GroupPrincipal.FindByIdentity(context, Sid(WellKnownSidType.BuiltinAdministratorsSid).Value))
            {
                foreach (var member in admins.GetMembers(true))
                {
                    try
                    {
                        security.AddAccessRule(new FileSystemAccessRule(member.Sid, FileSystemRights.FullControl, AllChildren, PropagationFlags.None, AccessControlType.Allow));
                    }
                    catch (System.Exception ex)
                    {
                        _logger.LogEvent($"Could not add '{member.SamAccountName}': {ex.Message}");
                        FailedIdentitiesNames.Add(member.SamAccountName);
                    }
                }
            }
            directory.SetAccessControl(security);
            return FailedIdentitiesNames.Count == 0;
        }

        /// <summary>
        /// Administrators and System only, plus read rights for the Users group when asked.
        /// </summary>
        public void AssignServerFilesPermissions(DirectoryInfo directory, bool addUserReadRights)
        {
            directory.Create();
            var security = NewProtectedSecurity(Sid(WellKnownSidType.BuiltinAdministratorsSid), Sid(WellKnownSidType.LocalSystemSid));
            if (addUserReadRights)
            {
                security.AddAccessRule(new FileSystemAccessRule(Sid(WellKnownSidType.BuiltinUsersSid), FileSystemRights.ReadAndExecute, AllChildren, PropagationFlags.None, AccessControlType.Allow));
            }
            directory.SetAccessControl(security);
        }

        /// <summary>
        /// Everything under a GAC folder inherits from it again.
        /// </summary>
        public void AssignGacPermissions(DirectoryInfo directory)
        {
            ForceInheritance(directory);
        }

        /// <summary>
        /// Shares the folder again under shareName with full access for everyone; false when "net share" fails.
        /// </summary>
        public bool ResetNetworkShare(string folderPath, string shareName)
        {
            RunNet($"share {shareName} /delete /y");
            return RunNet($"share {shareName}=\"{folderPath}\" /GRANT:Everyone,FULL") == 0;
        }

        private int RunNet(string arguments)
        {
            try
            {
                using (var process = Process.Start(new ProcessStartInfo("net", arguments) { UseShellExecute = false, CreateNoWindow = true }))
                {
                    process.WaitForExit();
                    return process.ExitCode;
                }
            }
            catch (System.Exception ex)
            {
                _logger.LogEvent($"net {arguments} failed: {ex.Message}");
                return -1;
            }
        }

        private static DirectorySecurity NewProtectedSecurity(params SecurityIdentifier[] fullControl)
        {
            var security = new DirectorySecurity();
            security.SetAccessRuleProtection(true, false);
            foreach (var sid in fullControl)
            {
                security.AddAccessRule(new FileSystemAccessRule(sid, FileSystemRights.FullControl, AllChildren, PropagationFlags.None, AccessControlType.Allow));
            }
            return security;
        }

        private void ForceInheritance(DirectoryInfo directory)
        {
            foreach (var entry in directory.EnumerateFileSystemInfos("*", SearchOption.AllDirectories))
            {
                if (entry is DirectoryInfo sub)
                {
                    var security = new DirectorySecurity();
                    security.SetAccessRuleProtection(false, false);
                    sub.SetAccessControl(security);
                }
                else
                {
                    var security = new FileSecurity();
                    security.SetAccessRuleProtection(false, false);
                    ((FileInfo)entry).SetAccessControl(security);
                }
            }
        }
    }
}
