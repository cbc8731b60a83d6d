/*
 * Drives the whole permission job. The constructor asks SystemConfigurationChecker whether the
 * product is installed, and ProcessPermissions enables the restore and take-ownership privileges
 * before running either automatic mode (no options) or parameters mode (parsed options). Each step
 * goes through a helper that logs start and end events and calls PermissionsProvider. On an
 * exception, the helper logs the error with a step-specific return code and returns false. Step
 * results are combined with &=, so one failing step marks the run as failed without stopping the
 * later steps.
 */
using CommandLine.Text;
using SetStandardPermissions.Classes.BusinessLogic;
using SetStandardPermissions.Classes.Enums;
using SetStandardPermissions.Classes.Interfaces;
using System;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace SetStandardPermissions
{
    public class PermissionsJobExecutor
    {
        private readonly SystemConfigurationChecker _systemConfigurationChecker;
        private readonly PermissionsProvider _permissionsProvider;
        private readonly ILogger _logger;
        private readonly ProductType _productType;

        /// <summary>
        /// A single exception instance per executor, thrown when automatic mode is requested
        /// without an installed product. Program catches it and logs it as a GeneralError.
        /// </summary>
        private readonly Exception _noProductInstalledException =
            new Exception(
                "A valid BRIVINO product is not installed. Please install it and try again or use a correct command line option.");

        public PermissionsJobExecutor(SystemConfigurationChecker systemConfigurationChecker, PermissionsProvider permissionsProvider, ILogger logger)
        {
            _systemConfigurationChecker = systemConfigurationChecker;
            _permissionsProvider = permissionsProvider;
            _logger = logger;
            // The product type is fixed here, and every later branch on installed versus Generic
            // compares against it.
            _productType = systemConfigurationChecker.IsPelneroInstalled()
                ? ProductType.Pelnero : ProductType.Generic;

            if (_productType == ProductType.Generic)
            {
                logger.LogEvent("No BRIVINO product found, continuing in Generic mode.");
            }
        }

        public bool ProcessPermissions(CommandLineArgs args)
        {
            // Both privileges are enabled on the process token before any ACL work; they allow
            // writing owners and ACLs on objects the process could not otherwise change.
            WinApiHelper.ModifyPrivilege(PrivilegeName.SeRestorePrivilege, true);
            WinApiHelper.ModifyPrivilege(PrivilegeName.SeTakeOwnershipPrivilege, true);

            bool success;

            // Null args means Program found no manual options (no arguments, or only silent and
            // inherit switches). Automatic mode needs an installed product, so null args in
            // Generic mode falls to the else branch and throws.
            if (args == null && _productType != ProductType.Generic)
            {
                _logger.LogEvent("Processing in automatic mode started.");
                success = ProcessInAutomaticMode();
                _logger.LogEvent("Processing in automatic mode finished.");
            }
            else if (args != null)
            {
                _logger.LogEvent("Processing in manual mode started.");
                success = ProcessInParametersMode(args);
                _logger.LogEvent("Processing in manual mode finished.");
            }
            else
            {
                _logger.LogEvent("A valid BRIVINO product is not installed. Please install it and try again or use a correct command line option.");
                throw _noProductInstalledException;
            }

            return success;
        }

        private bool ProcessInParametersMode(CommandLineArgs options)
        {
            // Starts true so that options not given leave the result unchanged. With no options
            // set, the method returns true having done nothing.
            var success = true;

            // Options always run in this fixed order, whatever their order on the command line:
            // registry, program files, common, admin group, admin users, share reset, then GAC.
            if (!string.IsNullOrWhiteSpace(options.RegKey))
            {
                success &= AssignRegKeyPermissions(options.RegKey);
            }

            if (!string.IsNullOrWhiteSpace(options.ProgramFilesFolder))
            {
                success &= ProcessManualProgramFilesMode(options.ProgramFilesFolder);
            }

            if (!string.IsNullOrWhiteSpace(options.CommonFolder))
            {
                success &= ProcessManualCommonMode(options.CommonFolder);
            }

            if (!string.IsNullOrWhiteSpace(options.AdminGroupFolder))
            {
                // Passes false for user read rights, unlike the updater service folder in
                // automatic mode.
                success &= AssignServiceFolderPermissions(PelneroFolderType.AdminGroupFolder,
                    options.AdminGroupFolder, false);
            }

            if (!string.IsNullOrWhiteSpace(options.AdminUsersFolder))
            {
                success &= AssignDbCopyForBackupPermissions(options.AdminUsersFolder);
            }

            if (options.CommonShare)
            {
                success &= ProcessResetCommonShare();
            }

            if (options.Gac)
            {
                // Each GAC path is checked on its own. A missing one sets success to false and
                // logs only an event, so no error code is recorded in the logger.
                if (!string.IsNullOrWhiteSpace(_systemConfigurationChecker.AssemblyPath) &&
                    Directory.Exists(_systemConfigurationChecker.AssemblyPath))
                {
                    success &= AssignGacPermissions(_systemConfigurationChecker.AssemblyPath);
                }
                else
                {
                    success = false;
                    _logger.LogEvent("Error getting Assembly Path.");
                }

                if (!string.IsNullOrWhiteSpace(_systemConfigurationChecker.FrameworkAssemblyPath) &&
                    Directory.Exists(_systemConfigurationChecker.FrameworkAssemblyPath))
                {
                    success &= AssignGacPermissions(_systemConfigurationChecker.FrameworkAssemblyPath);
                }
                else
                {
                    success = false;
                    _logger.LogEvent("Error getting .net Assembly Path.");
                }
            }

            return success;
        }

        private bool ProcessInAutomaticMode()
        {
            var success = true;
            _logger.LogEvent("Reading registry values.");

            // Both paths are read before any step runs. The common path lookup skips the drive
            // mapping check.
            var pelneroProgramPath = _systemConfigurationChecker.GetProgramFilesFolderPath();
            var pelneroCommonPath = _systemConfigurationChecker.GetCommonFolderPath(performDriveMappingCheck: false);

            // The product registry key is processed for both product types; the extra key below
            // only applies when the product is installed.
            success &= AssignRegKeyPermissions(_systemConfigurationChecker.GetProductRegKey());
            if (_productType == ProductType.Pelnero)
            {
                // The key is chosen by OS bitness, because on 64-bit Windows the 32-bit registry
                // view lives under Wow6432Node.
                success &= AssignRegKeyPermissions(Environment.Is64BitOperatingSystem
                    ? @"SOFTWARE\Wow6432Node\PMTS"
                    : @"SOFTWARE\PMTS");

                try
                {
                    // The folder is created first so the permission step has something to act on.
                    // Creation errors are swallowed here, and any failure that results shows up in
                    // the next step.
                    Directory.CreateDirectory(_systemConfigurationChecker.SmartImagePath);
                }
                catch
                {
                    // Continue regardless
                }

                success &= AssignFolderPermissions(PelneroFolderType.SmartImageFolder,
                    _systemConfigurationChecker.SmartImagePath);
            }

            success &= AssignFolderPermissions(PelneroFolderType.PelneroProgramFolder, pelneroProgramPath);
            // The updater service folder under the program folder gets the service-folder
            // treatment with user read rights added (true).
            success &= AssignServiceFolderPermissions(PelneroFolderType.UpdaterServiceFolder,
                Path.Combine(pelneroProgramPath, "Updater_Service"), true);

            // When no common path is found, the common-folder steps are skipped without failing
            // the run.
            if (!string.IsNullOrWhiteSpace(pelneroCommonPath))
            {
                success &= AssignFolderPermissions(PelneroFolderType.PelneroCommonFolder, pelneroCommonPath);
                // Sets the top folder of the common path too, e.g. C:\PELNERO for
                // C:\PELNERO\Common.
                success &= AssignRootFolderPermissions(pelneroCommonPath);

                if (_productType == ProductType.Pelnero)
                {
                    success &= AssignDbCopyForBackupPermissions(Path.Combine(pelneroCommonPath, "DBCopyForBackup"));
                    success &= AssignServiceFolderPermissions(
                        PelneroFolderType.ServerFilesFolder, 
                        _systemConfigurationChecker.GetServerFilesPath(pelneroCommonPath), 
                        false
                    );
                }
            }

            // Here the GAC paths are processed without an existence check, unlike parameters mode.
            // A bad or null path throws inside AssignGacPermissions's try and is reported as
            // InheritError.
            success &= AssignGacPermissions(_systemConfigurationChecker.AssemblyPath);
            success &= AssignGacPermissions(_systemConfigurationChecker.FrameworkAssemblyPath);

            return success;
        }

        /// <summary>
        /// All Assign* helpers share this pattern: log the start, call the provider, log
        /// completion. Any exception is logged with a return code and becomes false instead of
        /// propagating.
        /// </summary>
        private bool AssignRegKeyPermissions(string regKey)
        {
            var success = true;

            try
            {
                _logger.LogEvent($"Assigning registry key permissions started. Registry key: '{regKey}'.");
                _permissionsProvider.AssignPermissions(regKey);
                _logger.LogEvent("Assigning registry key permissions completed.");
            }
            catch (Exception ex)
            {
                _logger.LogEvent("Assigning registry key permissions failed.");

                success = false;
                // RegistryError becomes the exit code only if no earlier error was logged.
                _logger.LogError(ex, ReturnCodes.RegistryError);
            }

            return success;
        }

        private bool AssignFolderPermissions(PelneroFolderType folder, string folderPath)
        {
            var success = true;

            try
            {
                _logger.LogEvent($"Assigning folder permissions started. Folder: '{folderPath}'.");
                // The second argument is false here and true in AssignRootFolderPermissions.
                _permissionsProvider.AssignPermissions(new DirectoryInfo(folderPath), false);
                _logger.LogEvent("Assigning folder permissions completed.");
            }
            catch (Exception ex)
            {
                _logger.LogEvent("Assigning folder permissions failed.");

                success = false;

                var returnCode = GetReturnCode(folder);

                _logger.LogError(ex, returnCode);
            }

            return success;
        }

        /// <summary>
        /// Maps a folder kind to its error code; for example, SmartImageFolder gives
        /// SmartImageError. AdminGroupFolder has no case, so failures of the -a option are reported
        /// as GeneralError.
        /// </summary>
        private static ReturnCodes GetReturnCode(PelneroFolderType folder)
        {
            switch (folder)
            {
                case PelneroFolderType.SmartImageFolder:
                    return ReturnCodes.SmartImageError;
                case PelneroFolderType.PelneroProgramFolder:
                    return ReturnCodes.ExePathError;
                case PelneroFolderType.PelneroCommonFolder:
                    return ReturnCodes.CommonPathError;
                case PelneroFolderType.UpdaterServiceFolder:
                    return ReturnCodes.UpdaterServiceFolderError;
                case PelneroFolderType.ServerFilesFolder:
                    return ReturnCodes.ServerFilesFolderError;
                default:
                    return ReturnCodes.GeneralError;
            }
        }

        private bool AssignRootFolderPermissions(string commonFolderPath)
        {
            var success = true;

            try
            {
                // The root path is computed inside the try, so a malformed common path is logged
                // as GeneralError instead of escaping.
                var rootPath = GetRootFolderFromCommonPath(commonFolderPath);
                _logger.LogEvent($"Assigning folder permissions started. Folder: '{rootPath}'.");
                _permissionsProvider.AssignPermissions(new DirectoryInfo(rootPath), true);
                _logger.LogEvent("Assigning folder permissions completed.");
            }
            catch (Exception ex)
            {
                _logger.LogEvent("Assigning folder permissions failed.");

                success = false;

                _logger.LogError(ex, ReturnCodes.GeneralError);
            }

            return success;
        }

        /// <summary>
        /// Drive root plus the first folder: "C:\PELNERO\Common" gives "C:\" and "PELNERO", so
        /// "C:\PELNERO". A UNC path splits the same way after its share root.
        /// </summary>
        private static string GetRootFolderFromCommonPath(string commonFolderPath)
        {
            var drive = Path.GetPathRoot(commonFolderPath);
            // Separators right after the root are trimmed before splitting. For a bare root such
            // as "C:\" the remainder is empty, and the result is the root itself.
            var rallatoCommon = commonFolderPath.Substring(drive.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Split(Path.DirectorySeparatorChar).First();
            var path = Path.Combine(drive, rallatoCommon);

            return path;
        }

        private bool AssignDbCopyForBackupPermissions(string specialFolderPath)
        {
            // Here the result comes from the provider's return value. When it is false, the names
            // in FailedIdentitiesNames are written through the logger.
            bool success;

            try
            {
                _logger.LogEvent($"Assigning folder permissions started. Folder: '{specialFolderPath}'.");
                success = _permissionsProvider.AssignDbCopyForBackupPermissions(new DirectoryInfo(specialFolderPath));
                _logger.LogEvent("Assigning folder permissions completed.");

                if (!success)
                {
                    _logger.LogEvent("Writing user names that failed to be added to folder permissions.");
                    // Failed users are written only on a false return, not on an exception. No
                    // error code is recorded in this case.
                    _logger.WriteFailedUsers(_permissionsProvider.FailedIdentitiesNames);
                }
            }
            catch (Exception ex)
            {
                _logger.LogEvent("Assigning folder permissions failed.");

                success = false;

                _logger.LogError(ex, ReturnCodes.DbCopyForBackupError);
            }

            return success;
        }

        private bool AssignServiceFolderPermissions(PelneroFolderType folder, string serviceFolderPath, bool addUserReadRights)
        {
            var success = true;

            try
            {
                _logger.LogEvent($"Assigning folder permissions started. Folder: '{serviceFolderPath}'.");
                // The read-rights flag is passed through unchanged; in automatic mode it is true
                // only for the updater service folder.
                _permissionsProvider.AssignServerFilesPermissions(new DirectoryInfo(serviceFolderPath), addUserReadRights);
                _logger.LogEvent("Assigning folder permissions completed.");
            }
            catch (Exception ex)
            {
                _logger.LogEvent("Assigning folder permissions failed.");

                success = false;
                var returnCode = GetReturnCode(folder);

                _logger.LogError(ex, returnCode);
            }

            return success;
        }

        private bool AssignGacPermissions(string folderPath)
        {
            var success = true;

            try
            {
                _logger.LogEvent($"Assigning folder permissions started. Folder: {folderPath}");
                _permissionsProvider.AssignGacPermissions(new DirectoryInfo(folderPath));
                _logger.LogEvent("Assigning folder permissions completed.");
            }
            catch (Exception ex)
            {
                _logger.LogEvent("Assigning folder permissions failed.");

                success = false;

                // GAC failures are reported as InheritError, matching the -g description of
                // inheriting rights from the parent folder.
                _logger.LogError(ex, ReturnCodes.InheritError);
            }

            return success;
        }

        private bool ProcessManualProgramFilesMode(string path)
        {
            var success = false;

            // Paths containing a protected folder name are refused. The check is a
            // case-insensitive substring match, so "D:\Apps\my server files old" is also rejected.
            // A refusal returns false and logs only an event, so no error code is recorded.
            if (!path.ToLowerInvariant().Contains("Updater_Service".ToLowerInvariant()) &&
                !path.ToLowerInvariant().Contains("Server Files".ToLowerInvariant()) &&
                !path.ToLowerInvariant().Contains("DBCopyForBackup".ToLowerInvariant()))
            {
                success = AssignFolderPermissions(PelneroFolderType.PelneroProgramFolder, path);
            }
            else
            {
                _logger.LogEvent("Requested directory is protected and cannot be used with this option.");
            }
            
            return success;
        }

        private bool ProcessManualCommonMode(string path)
        {
            var success = false;

            if (!path.ToLowerInvariant().Contains("Updater_Service".ToLowerInvariant()) &&
                !path.ToLowerInvariant().Contains("Server Files".ToLowerInvariant()) &&
                !path.ToLowerInvariant().Contains("DBCopyForBackup".ToLowerInvariant()))
            {
                // Same protected-name check as the program files option, but a failure here is
                // coded CommonPathError.
                success = AssignFolderPermissions(PelneroFolderType.PelneroCommonFolder, path);
            }
            else
            {
                _logger.LogEvent("Requested directory is protected and cannot be used with this option.");
            }
            
            return success;
        }

        private bool ProcessResetCommonShare()
        {
            var commonFolderPath = _systemConfigurationChecker.GetCommonFolderPath(performDriveMappingCheck: false);
            bool success;
            // The share reset needs an installed product and a common path, so in Generic mode it
            // always fails.
            if (_productType != ProductType.Generic && !string.IsNullOrWhiteSpace(commonFolderPath))
            {
                // Trailing separators are removed before the share is reset, e.g.
                // "C:\PELNERO\Common\" becomes "C:\PELNERO\Common".
                commonFolderPath = commonFolderPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

                _logger.LogEvent("Reset network share started.");
                // This call is not inside a try. An exception from it propagates out of
                // ProcessPermissions to Program, which logs it as a GeneralError.
                success = _permissionsProvider.ResetNetworkShare(commonFolderPath, "RALLATOCommon");
                _logger.LogEvent("Reset network share finished.");
            }
            else
            {
                success = false;
                _logger.LogEvent("Reset Network Share Option may only be used from the server with a valid common path.");
            }

            if (!success)
            {
                // This failure message always reaches the console, unlike events, which need
                // verbose logging.
                Console.WriteLine("Reset network share failed");
            }
            return success;
        }
    }
}
