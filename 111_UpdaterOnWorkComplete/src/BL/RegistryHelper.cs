/*
 * Reads, writes and deletes registry values under HKCU and HKLM for the updater through one lazily
 * created shared instance. The low-level read, write and delete methods each open the subkey, act
 * on it and close it in a finally block, and they turn exceptions into a log entry plus a debug
 * message instead of throwing. The node type read from HKLM is cached for the IsServer and
 * IsWorkstation checks. The install-status helpers at the end combine these primitives to record
 * or clear the outcome of an install.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using System.Windows.Forms;

namespace Updater_OnWorkComplete.BL
{
    internal class RegistryHelper
    {
        private static readonly object syncRoot = new object();

        private static volatile RegistryHelper instance;

        /// <summary>
        /// Null until IsServer is first read; after that the cached result is returned even if
        /// NodeType changes in the registry.
        /// </summary>
        private bool? isServer = null;

        private bool? isWorkstation = null;

        public static RegistryHelper Instance
        {
            get
            {
                // Double-checked locking: volatile makes a fully built instance visible to other
                // threads, and the second null check inside the lock stops two threads that both
                // saw null from each creating one.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                            instance = new RegistryHelper();
                    }
                }
                return instance;
            }
        }

        public bool IsServer
        {
            get
            {
                if (!isServer.HasValue)
                {
                    isServer = CalculateIsServer();
                }
                return isServer.Value;
            }
        }

        public bool IsWorkstation
        {
            get
            {
                if (!isWorkstation.HasValue)
                {
                    isWorkstation = CalculateIsWorkstation();
                }
                return isWorkstation.Value;
            }
        }

        /// <summary>
        /// Private, so Instance is the only way to get an object.
        /// </summary>
        private RegistryHelper()
        {

        }

        /// <summary>
        /// Looks in HKCU first unless hklmOnly is set, and falls back to HKLM only when HKCU gave
        /// nothing, so a user value shadows the machine value. Returns the value's ToString text,
        /// or an empty string when neither hive has it or a read failed.
        /// </summary>
        public string GetPelneroRegistrySetting(string section, string value, bool hklmOnly)
        {
            string retVal = string.Empty;
            object regSetting = null;

            // Same path as Constants.SUBKEYPATH followed by the section; for example, section
            // General gives that path plus General.
            var subKeyPath = @"Software\Pelnero Dental Systems, Inc." + @"\" + Constants.PRODUCT + @"\" + section;
            if (!hklmOnly)
            {
                regSetting = GetRegistryObject(Registry.CurrentUser, subKeyPath, value);
                if (regSetting != null)
                {
                    retVal = regSetting.ToString();
                }
            }
            // Also true when hklmOnly skipped the HKCU read.
            if (regSetting == null)
            {
                regSetting = GetRegistryObject(Registry.LocalMachine, subKeyPath, value);
                if (regSetting != null)
                {
                    retVal = regSetting.ToString();
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns false when the subkey is missing, the value is missing or reading threw; errors
        /// are logged and not rethrown.
        /// </summary>
        public bool RegistryValueExists(RegistryKey hiveKey, string section, string value)
        {
            bool retVal = false;
            RegistryKey regKey = null;
            try
            {
                regKey = hiveKey.OpenSubKey(section);
                if (regKey != null)
                {
                    retVal = (regKey.GetValue(value) != null);
                }
            }
            catch (Exception ex)
            {
                LogExt.LogMessage(this, string.Format("Error read registry {0}\\{1}{2}.\r\nReason: {3}", hiveKey, section, value, ex.Message));
                MessageService.Instance.ShowDebugMessage(ex);
            }
            finally
            {
                if (regKey != null)
                    regKey.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Returns true when the value was deleted, was already absent (DeleteValue is told not to
        /// throw) or the subkey does not exist; only an exception, such as lacking write access,
        /// gives false.
        /// </summary>
        public bool DeleteRegistryObject(RegistryKey hiveKey, string section, string value)
        {
            bool retVal = false;
            RegistryKey regKey = null;
            try
            {
                regKey = hiveKey.OpenSubKey(section, true);
                if (regKey != null)
                {
                    regKey.DeleteValue(value, false);
                    retVal = true;
                }
                else
                {
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                LogExt.LogMessage(this, string.Format("Error deleting registry {0}\\{1}{2}.\r\nReason: {3}", hiveKey, section, value, ex.Message));
                MessageService.Instance.ShowDebugMessage(ex);
            }
            finally
            {
                if (regKey != null)
                    regKey.Close();
            }
            return retVal;
        }

        public bool WriteRegistryObject(RegistryKey hiveKey, string section, string value, object data)
        {
            bool retVal = false;
            RegistryKey regKey = null;
            // Writes to HKCU are skipped and reported as done when the process runs as the system
            // account; the hives are compared by name.
            if (hiveKey.Name == Registry.CurrentUser.Name && MessageService.Instance.IsRunningAsSystem())
            {
                return true;
            }
            try
            {
                // Opens the subkey for writing and creates any missing parts of the path.
                regKey = hiveKey.CreateSubKey(section, true);
                if (regKey != null)
                {
                    regKey.SetValue(value, data);
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                LogExt.LogMessage(this, string.Format("Error writing registry {0}\\{1}{2}={3}\r\nReason: {4}", hiveKey, section, value, data, ex.Message));
                MessageService.Instance.ShowDebugMessage(ex);
            }
            finally
            {
                if (regKey != null)
                    regKey.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Raw reader shared by the other methods: returns the stored object or null, so callers
        /// can tell a missing value from an empty one.
        /// </summary>
        private object GetRegistryObject(RegistryKey HiveKey, string section, string valueName)
        {
            RegistryKey RegKey = null;
            object retVal = null;
            try
            {
                RegKey = HiveKey.OpenSubKey(section);
                if (RegKey != null)
                {
                    retVal = RegKey.GetValue(valueName);
                }
            }
            catch (Exception ex)
            {
                LogExt.LogMessage(this, string.Format("Error reading registry {0}\\{1}{2}\r\nReason: {3}", HiveKey, section, valueName, ex.Message));
                MessageService.Instance.ShowDebugMessage(ex);
            }
            finally
            {
                if (RegKey != null)
                    RegKey.Close();
            }
            return retVal;
        }

        private bool CalculateIsServer()
        {
            bool isServer = false;
            // NodeType comes from HKLM only and is matched as a case-insensitive substring, so any
            // value containing server counts and a missing value gives false.
            if (GetPelneroRegistrySetting("General", "NodeType", true).ToUpperInvariant().Contains("SERVER"))
            {
                isServer = true;
            }
            return isServer;
        }

        private bool CalculateIsWorkstation()
        {
            bool isWorkstation = false;
            var nodeType = GetPelneroRegistrySetting("General", "NodeType", true);
            // Needs an exact match on workstation or any value containing WKSTN, both
            // case-insensitive; a NodeType can satisfy neither check.
            if (nodeType.ToUpperInvariant().Equals("WORKSTATION") || nodeType.ToUpperInvariant().Contains("WKSTN"))
            {
                isWorkstation = true;
            }
            return isWorkstation;
        }

        /// <summary>
        /// Deletes the HKLM InstallStatus value unless it reads Failed in any letter case; a
        /// missing status also leads to the delete, which then succeeds with nothing to remove.
        /// </summary>
        public void ClearInstallStatusFlag()
        {
            //If the install failed, we do not want to clear the flag
            if (string.Compare(GetPelneroRegistrySetting("Install", "InstallStatus", true), "Failed", StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                DeleteRegistryObject(Registry.LocalMachine, Constants.SUBKEYPATH + "Install", "InstallStatus");
            }
        }

        public void SetInstallFailedFlag(string targetVersion, string packageId, string errorMessage)
        {
            // Fixed month/day/year text in the invariant culture, for example 03/07/2024.
            string today = System.DateTime.Now.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);

            // Both writes go to HKLM, and their results are not checked before the error event is
            // published.
            WriteRegistryObject(Registry.LocalMachine, Constants.SUBKEYPATH + "Install", "InstallStatusFailedDt", today);
            WriteRegistryObject(Registry.LocalMachine, Constants.SUBKEYPATH + "Install", "InstallStatus", "Failed");

            // A missing Installed Version or ServerMachineName is reported as an empty string; the
            // flags above have already been written by then.
            var currentVersion = Convert.ToString(GetRegistryObject(Registry.LocalMachine, Constants.SUBKEYPATH + "General", "Installed Version"));
            var machineName = Convert.ToString(GetRegistryObject(Registry.LocalMachine, Constants.SUBKEYPATH + "General", "ServerMachineName"));
            LogExt.LogMessage(this, "Sending the event UpdateManager.AutoUpdate.Error with properties [" + currentVersion + "," + targetVersion + "," + machineName + "," + packageId + "," + errorMessage + "] to Pendo.");
            PendoHelper.PublishUpdateManagerErrorToPendo(currentVersion, targetVersion, machineName, packageId, errorMessage);
        }
    }
}
