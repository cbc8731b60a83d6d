using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Updater_OnWorkComplete.BL;
using Updater_ReplaceOnReboot.BL;

namespace OnReboot.BL
{
    /// <summary>
    /// This class has methods that interact with the registry
    /// 
    /// This is a singleton
    /// </summary>
    internal class RegistryHelper
    {
        /// <summary>
        /// Double-checked locking guards creation. The node-type caches below are filled lazily and
        /// are not locked.
        /// </summary>
        private static volatile RegistryHelper instance;
        private static readonly object syncRoot = new object();

        private bool? isServer;
        private bool? isWorkstation;

        /// <summary>
        ///     Protected constructor.
        /// </summary>
        private RegistryHelper()
        { }

        /// <summary>
        ///     Standard singleton implementation.
        /// </summary>
        public static RegistryHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new RegistryHelper();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        ///     Checks the current installation to see if it the current node should be determined as a SERVER
        ///     or not.
        /// </summary>
        public bool IsServer
        {
            get
            {
                // The node type is read from the registry once per process and cached, so changes
                // made to the registry later are not seen.
                if (!isServer.HasValue)
                {
                    isServer = CalculateIsServer();
                }

                return isServer.Value;
            }
        }

        /// <summary>
        ///     Checks the current installation to see if it the current node should be determined as a WORKSTATION
        ///     or not.
        /// </summary>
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
        /// Method that reads a registry setting from existing Pelnero keys.
        /// </summary>
        /// <param name="section">Subkey within Pelnero Hive</param>
        /// <param name="value">targeted value</param>
        /// <param name="hklmOnly">Indicatior that this value should be sourced from machine settings only. This is a performance boosting flag</param>
        /// <returns></returns>
        public string GetPelneroRegistrySetting(string section, string value, bool hklmOnly)
        {
            // Default the result to the empty string value
            string theResult = string.Empty;

            // Indicator that we have not found our value yet
            object theValue = null;

            // Build the section subkey we want to search on
            string theSubKey = @"Software\Pelnero Dental Systems, Inc.\Pelnero\" + section;

            // Check if we need to search located in Pelnero HKCU registry walue, rather then be satisfied with HKLM.
            if (hklmOnly == false)
            {
                // Check and Query the Pelnero's User specific settings
                theValue = GetRegistryObject(Registry.CurrentUser, theSubKey, value);

                // A value found under the current user wins over the machine value. The machine
                // hive is queried only when the user value is missing.
                if (theValue != null) theResult = theValue.ToString();
            }

            // First check to see if we found the value in the User's Section
            if (theValue == null)
            {
                // Check and Query the Pelnero's Machine specific settings for the value
                theValue = GetRegistryObject(Registry.LocalMachine, theSubKey, value);

                if (theValue != null) theResult = theValue.ToString();
            }

            // A value that is missing or unreadable in both hives comes back as an empty string,
            // never null.
            return theResult;
        }

        /// <summary>
        /// Method that checks if a requested regkey value exists in given hive.
        /// </summary>
        /// <param name="hiveKey">Target hive</param>
        /// <param name="section">Subkey within target hive</param>
        /// <param name="value">Target value</param>
        /// <returns></returns>
        public bool RegistryValueExists(RegistryKey hiveKey, string section, string value)
        {
            bool resultFlag = false;

            RegistryKey tempRegKey = null;
            try
            {
                tempRegKey = hiveKey.OpenSubKey(section);

                // A missing key and a missing value both give false, and so do errors, which are
                // only logged.
                if (tempRegKey != null)
                    resultFlag = tempRegKey.GetValue(value) != null;
            }
            catch (Exception e)
            {
                LogExt.LogMessage(this, string.Format("Error read registry {0}\\{1}{2}.\r\nReason: {3}", hiveKey, section, value, e.Message));
                MessageService.Instance.ShowDebugMessage(e);
            }
            finally
            {
                if (tempRegKey != null)
                    tempRegKey.Close();
            }

            return resultFlag;
        }

        /// <summary>
        /// Meethod that clears given registry value.
        /// </summary>
        /// <param name="hiveKey">Target hive</param>
        /// <param name="section">Subkey within target hive</param>
        /// <param name="value">Target value</param>
        /// <returns></returns>
        public bool DeleteRegistryObject(RegistryKey hiveKey, string section, string value)
        {
            bool returnValue = false;

            // Create a regkey for traversing the Pelnero System Info Branch
            RegistryKey tempRegKey = null;
            try
            {
                // First open the subkey in writeable mode
                tempRegKey = hiveKey.OpenSubKey(section, true);

                // Check if the subkey was opened
                if (tempRegKey != null)
                {
                    // Delete the registry setting
                    tempRegKey.DeleteValue(value, false);
                    returnValue = true;
                }
                else returnValue = true; // Key doesn't exist so there is nothing to delete - we can exit nicely
            }
            catch (Exception e)
            {
                LogExt.LogMessage(this, string.Format("Error deleting registry {0}\\{1}{2}.\r\nReason: {3}", hiveKey, section, value, e.Message));
                MessageService.Instance.ShowDebugMessage(e);
            }
            finally
            {
                // Check to make sure the subkey is open before attempting to close it
                if (tempRegKey != null)
                {
                    tempRegKey.Close();
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Method that writes given registry value.
        /// </summary>
        /// <param name="hiveKey">Target hive</param>
        /// <param name="section">Subkey within target hive</param>
        /// <param name="value">Target value</param>
        /// <param name="data">Value to write into the registry</param>
        /// <returns></returns>
        public bool WriteRegistryObject(RegistryKey hiveKey, string section, string value, object data)
        {
            bool returnValue = false;

            RegistryKey tempRegKey = null;

            /// Check to see if we are a system, and the key is in the current user's domain.
            if (hiveKey.Name == Registry.CurrentUser.Name && MessageService.Instance.IsRunningAsSystem())
            {
                // In this case, we are going to do nothing, and not log unless needed. Escape out of this operation.
                return true;
            }

            // First get the key from the registry
            try
            {
                // CreateSubKey opens the key when it exists and creates it when it does not,
                // always writable.
                tempRegKey = hiveKey.CreateSubKey(section, true);

                if (tempRegKey != null)
                {
                    tempRegKey.SetValue(value, data);
                    returnValue = true;
                }
            }
            catch (Exception e)
            {
                LogExt.LogMessage(this, string.Format("Error writing registry {0}\\{1}{2}={3}\r\nReason: {4}", hiveKey, section, value, data, e.Message));
                MessageService.Instance.ShowDebugMessage(e);
            }
            finally
            {
                if (tempRegKey != null)
                {
                    tempRegKey.Close();
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Method that reads a value from registry
        /// </summary>
        /// <param name="HiveKey">The hive key we are trying to read</param>
        /// <param name="section">The section we want to read from</param>
        /// <param name="valueName">The value within the section we want to read</param>
        /// <returns>Object that holds a value - either a string or binary</returns>
        private object GetRegistryObject(RegistryKey HiveKey, string section, string valueName)
        {
            object returnValue = null;

            RegistryKey tempRegKey = null;
            try
            {
                // Read the value from the registry
                tempRegKey = HiveKey.OpenSubKey(section);

                // Make sure the regkey didn't fail the operation.
                if (tempRegKey != null)
                {
                    // Returns null when the key or the value is missing, or when reading fails.
                    returnValue = tempRegKey.GetValue(valueName);
                }
            }
            catch (Exception e)
            {
                LogExt.LogMessage(this, string.Format("Error reading registry {0}\\{1}{2}\r\nReason: {3}", HiveKey, section, valueName, e.Message));
                MessageService.Instance.ShowDebugMessage(e);
            }
            finally
            {
                if (tempRegKey != null)
                {
                    tempRegKey.Close();
                }
            }

            return returnValue;
        }

        /// <summary>
        ///     Checks the current installation to determine
        ///     if the current system is running on a SERVER.
        /// </summary>
        private bool CalculateIsServer()
        {
            // Setup the final result
            bool calculatedResult = false;

            // A substring match, so any NodeType containing "SERVER" in any case counts as a
            // server.
            if (GetPelneroRegistrySetting("General", "NodeType", true).ToUpperInvariant().Contains("SERVER"))
            {
                calculatedResult = true;
            }

            return calculatedResult;
        }

        /// <summary>
        ///     Checks the current installation to determine
        ///     if the current system is running on a WORKSTATION.
        /// </summary>
        private bool CalculateIsWorkstation()
        {
            // Setup the final result
            bool calculatedResult = false;

            string nodeType = GetPelneroRegistrySetting("General", "NodeType", true);

            // Workstation needs either an exact "WORKSTATION" or any value containing "WKSTN". A
            // missing NodeType is neither, and the launch fallback reacts to that.
            if (nodeType.ToUpperInvariant().Equals("WORKSTATION") || nodeType.ToUpperInvariant().Contains("WKSTN"))
            {
                calculatedResult = true;
            }

            return calculatedResult;
        }

        /// <summary>
        ///     Method that clears the Install Status flag, but not if the install failed
        /// </summary>
        public void ClearInstallStatusFlag()
        {
            // A status of "Failed", in any case, is kept so the failure survives. Any other status
            // is removed.
            if (0 != String.Compare(GetPelneroRegistrySetting("Install", "InstallStatus", true), "Failed", StringComparison.InvariantCultureIgnoreCase))
            {
                DeleteRegistryObject(Registry.LocalMachine, "Software\\Pelnero Dental Systems, Inc.\\Pelnero\\Install", "InstallStatus");
            }
        }

        /// <summary>
        /// Method that flags the install as failed and reports the error to Pendo.
        /// </summary>
        /// <param name="targetVersion">Version that was being installed</param>
        /// <param name="packageId">Package identifier</param>
        /// <param name="errorMessage">Reason of the failure</param>
        public void SetInstallFailedFlag(string targetVersion, string packageId, string errorMessage)
        {
            // The date format matches the one used by the analytics event.
            var failureDate = DateTime.Now.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);

            // The failure date is written before the status, and both writes ignore their own
            // result.
            WriteRegistryObject(Registry.LocalMachine, "Software\\Pelnero Dental Systems, Inc.\\Pelnero\\Install", "InstallStatusFailedDt", failureDate);

            WriteRegistryObject(Registry.LocalMachine, "Software\\Pelnero Dental Systems, Inc.\\Pelnero\\Install", "InstallStatus", "Failed");

            // A missing value is reported as an empty string.
            var currentVersion = Convert.ToString(GetRegistryObject(Registry.LocalMachine, @"Software\Pelnero Dental Systems, Inc.\Pelnero\General", "Installed Version"));
            var computerName = Convert.ToString(GetRegistryObject(Registry.LocalMachine, @"Software\Pelnero Dental Systems, Inc.\Pelnero\General", "ServerMachineName"));

            LogExt.LogMessage(this, "Sending the event UpdateManager.AutoUpdate.Error with properties [" + currentVersion + "," + targetVersion + "," + computerName + "," + packageId + "," + errorMessage + "] to Pendo.");

            PendoHelper.PublishUpdateManagerErrorToPendo(currentVersion, targetVersion, computerName, packageId, errorMessage);
        }
    }
}
