using Rallato.Shared.Nondb;
using System;
using System.Configuration;
using System.IO;

namespace SetStandardPermissions.Classes.BusinessLogic
{
    /// <summary>
    /// Reads where the product is installed (the suite's General settings) and where the GAC folders are.
    /// </summary>
    public class SystemConfigurationChecker
    {
        public string AssemblyPath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "assembly");

        public string FrameworkAssemblyPath =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Microsoft.NET", "assembly");

        /// <summary>
        /// The SmartImage folder beside the common folder's top folder, e.g. C:\PELNERO\SmartImage.
        /// </summary>
        public string SmartImagePath
        {
            get
            {
                var common = GetCommonFolderPath(false);
                return string.IsNullOrWhiteSpace(common) ? null : Path.Combine(GetParent(common), "SmartImage");
            }
        }

        /// <summary>
        /// Installed when the suite's program folder is set and exists.
        /// </summary>
        public bool IsPelneroInstalled()
        {
            var exePath = RegFuncs.GetAppSettingsString("General", "ExePath", null);
            return !string.IsNullOrWhiteSpace(exePath) && Directory.Exists(exePath);
        }

        public string GetProgramFilesFolderPath()
        {
            return RegFuncs.GetAppSettingsString("General", "ExePath", null);
        }

        /// <summary>
        /// Null when the common folder is not set or, with the mapping check, its drive is missing.
        /// </summary>
        public string GetCommonFolderPath(bool performDriveMappingCheck)
        {
            var path = RegFuncs.GetAppSettingsString("General", "CommonPath", null);
            if (string.IsNullOrWhiteSpace(path))
            {
                return null;
            }
            if (performDriveMappingCheck && !Directory.Exists(Path.GetPathRoot(path)))
            {
                return null;
            }
            return path;
        }

        public string GetProductRegKey()
        {
            return Environment.Is64BitOperatingSystem
                ? @"SOFTWARE\Wow6432Node\Pelnero Dental Systems, Inc."
                : @"SOFTWARE\Pelnero Dental Systems, Inc.";
        }

        /// <summary>
        /// "Server Files" beside the common folder: C:\PELNERO\Common gives C:\PELNERO\Server Files.
        /// </summary>
        public string GetServerFilesPath(string commonFolderPath)
        {
            return Path.Combine(GetParent(commonFolderPath), "Server Files");
        }

        public bool IsExtendedLoggingEnabled()
        {
            return string.Equals(ConfigurationManager.AppSettings["ExtendedLogging"], "true", StringComparison.OrdinalIgnoreCase);
        }

        public bool IsDebugEnabled()
        {
            return string.Equals(ConfigurationManager.AppSettings["Debug"], "true", StringComparison.OrdinalIgnoreCase);
        }

        private static string GetParent(string path)
        {
            return Path.GetDirectoryName(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
        }
    }
}
