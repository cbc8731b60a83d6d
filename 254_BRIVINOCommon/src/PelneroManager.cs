/*
 * Reads the install path, data path and beta flag from one registry key, and decides whether the
 * data path sits on a local fixed drive. The fallback to the machine hive is decided per value, so
 * a user key that exists but lacks the requested value still sends the lookup on. The getters keep
 * the opened key and the read value in shared instance fields, each call overwriting what the last
 * left. IsLocalMachinePelneroServer builds on GetPelneroDataPath and IsLocalDrive.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace BRIVINO.Common
{
    /// <summary>
    /// Reads Pelnero settings from the registry, trying the current user first and then the local
    /// machine.
    /// </summary>
    public class PelneroManager : IPelneroManager
    {
        /// <summary>
        /// Key path and value names shared by the three getters; only the value name differs
        /// between them.
        /// </summary>
        string keyPath = @"Software\Pelnero Dental Systems, Inc.\PELNERO\GENERAL";
        string installPathValueName = "EXEPATH";
        string dataPathValueName = "PATH";
        string betaStatusValueName = "BetaUpdates";

        /// <summary>
        /// Hold the last key opened and the last value read by whichever getter ran. No getter
        /// relies on what an earlier call left in them.
        /// </summary>
        object registryObject = null;
        RegistryKey registryKey = null;

        #region Methods
        public string GetPelneroInstallPath()
        {
            string pelneroInstallPath = string.Empty;

            try
            {
                // Check the HKCU hive - for single-user installs
                registryKey = Registry.CurrentUser.OpenSubKey(keyPath);

                // The assignment inside the condition stores the value so it is read only once.
                // The && short-circuits, so GetValue runs only on a key that opened.
                if (registryKey != null && (registryObject = registryKey.GetValue(installPathValueName)) != null)
                {
                    pelneroInstallPath = registryObject.ToString();
                }
                else
                {
                    // Check the HKLM hive - for multi-user installs
                    registryKey = Registry.LocalMachine.OpenSubKey(keyPath);

                    if (registryKey != null && (registryObject = registryKey.GetValue(installPathValueName)) != null)
                    {
                        pelneroInstallPath = registryObject.ToString();
                    }
                    else
                    {
                        // Caught by the catch just below, so callers see the outer message, with
                        // this one as InnerException.
                        throw new Exception("No Pelnero registry entries found.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, whether a missing entry or a registry access error, surfaces as a
                // plain Exception whose InnerException holds the cause.
                throw new Exception("Error while locating the Pelnero registry entry.", ex);
            }

            return pelneroInstallPath;
        }

        public string GetPelneroDataPath()
        {
            string pelneroDataPath = string.Empty;

            try
            {
                // Check the HKCU hive - for single-user installs
                registryKey = Registry.CurrentUser.OpenSubKey(keyPath);

                if (registryKey != null && (registryObject = registryKey.GetValue(dataPathValueName)) != null)
                {
                    pelneroDataPath = registryObject.ToString();
                }
                else
                {
                    // Check the HKLM hive - for multi-user installs
                    registryKey = Registry.LocalMachine.OpenSubKey(keyPath);

                    if (registryKey != null && (registryObject = registryKey.GetValue(dataPathValueName)) != null)
                    {
                        pelneroDataPath = registryObject.ToString();
                    }
                    else
                    {
                        throw new Exception("No Pelnero registry entries found.");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error while locating the Pelnero registry entry.", ex);
            }

            return pelneroDataPath;
        }

        /// <summary>
        /// Returns the raw value as text; for example, a DWORD of 1 comes back as "1", with no
        /// conversion to bool.
        /// </summary>
        public string GetPelneroBetaStatus()
        {
            string pelneroBetaStatus = string.Empty;

            try
            {
                // Check the HKCU hive - for single-user installs
                registryKey = Registry.CurrentUser.OpenSubKey(keyPath);

                if (registryKey != null && (registryObject = registryKey.GetValue(betaStatusValueName)) != null)
                {
                    pelneroBetaStatus = registryObject.ToString();
                }
                else
                {
                    // Check the HKLM hive - for multi-user installs
                    registryKey = Registry.LocalMachine.OpenSubKey(keyPath);

                    if (registryKey != null && (registryObject = registryKey.GetValue(betaStatusValueName)) != null)
                    {
                        pelneroBetaStatus = registryObject.ToString();
                    }
                    else
                    {
                        throw new Exception("No Pelnero registry entries found.");
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error while locating the Pelnero registry entry.", ex);
            }

            return pelneroBetaStatus;
        }

        /// <summary>
        /// Any error, including having no registry entries or being unable to inspect the drive,
        /// yields false rather than an exception.
        /// </summary>
        public bool IsLocalMachinePelneroServer()
        {

            bool isLocalServer = false;
            try
            {
                string pathData = GetPelneroDataPath();
                isLocalServer = IsLocalDrive(pathData);
            }
            catch (Exception)
            {
                // just return false
            }
            return isLocalServer;
        }

        /// <summary>
        /// Works from the path's root; C:\Data\X gives C:\. Only a fixed disk returns true, so a
        /// mapped network drive or removable drive gives false. The path itself need not exist.
        /// </summary>
        public bool IsLocalDrive(string path)
        {
            DirectoryInfo dir = new DirectoryInfo(path);
            DriveInfo drive = new DriveInfo(dir.Root.FullName);
            return drive.DriveType == DriveType.Fixed;
        }
        #endregion Methods
    }
}
