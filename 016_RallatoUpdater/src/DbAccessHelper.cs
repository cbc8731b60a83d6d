using System;
using System.Collections.Generic;
using Rallato.InstallHelper.Classes;
using Rallato.Updater.Interfaces;

namespace Rallato.Updater
{
    /// <summary>
    /// The updater's values in the practice database (admin.options section AutoDownloadSettings, the
    /// serial number row, the CDT version, the workstations' system requirement rows), read and
    /// written through the install helper's DatabaseAccess (128). A flag is on only when its value
    /// reads "True".
    /// </summary>
    public class DbAccessHelper : IDbAccessHelper
    {
        private const string EnabledValue = "True";

        private readonly DatabaseAccess databaseAccess;

        public DbAccessHelper() : this(new DatabaseAccess())
        {
        }

        public DbAccessHelper(DatabaseAccess databaseAccess)
        {
            this.databaseAccess = databaseAccess;
        }

        public bool ReadCdtVersion(out string cdtVersion) => databaseAccess.ReadCdtVersion(out cdtVersion);

        public string GetSerialNumber()
        {
            return databaseAccess.ReadSerialNumber(out var serialNumber) ? serialNumber : string.Empty;
        }

        public bool IsMinorUpdatesEnabled()
        {
            return databaseAccess.ReadAutoDownloadMinorEnabledFromOptionsTable(out var value) && IsEnabled(value);
        }

        public bool IsMajorUpdatesEnabled()
        {
            return databaseAccess.ReadAutoDownloadMajorEnabledFromOptionsTable(out var value) && IsEnabled(value);
        }

        public bool SetMajorUpdatesEnabled(bool isEnabled) => databaseAccess.WriteAutoDownloadMajorEnabledToOptionsTable(isEnabled);

        public bool SetMinorUpdatesEnabled(bool isEnabled) => databaseAccess.WriteAutoDownloadMinorEnabledToOptionsTable(isEnabled);

        public bool ReadSysReqInfoFromOptionsTable(out List<KeyValuePair<DateTime, string>> computersList)
        {
            return databaseAccess.ReadWorkstationsInfoFromOptionsTable(out computersList);
        }

        /// <summary>
        /// The server's one-time switch to automatic updates has run once any value is stored.
        /// </summary>
        public bool IsAutoUpdateSettingsAlreadyEnabled()
        {
            return databaseAccess.ReadAutoUpdateSettingsEnabled(out _);
        }

        /// <summary>
        /// The notice is due on a machine when the switch turned updates on ("True") and the machine has
        /// not shown it yet.
        /// </summary>
        public bool NeedToShowAutoUpdateSettingsEnabled(string machineName)
        {
            return databaseAccess.ReadAutoUpdateSettingsEnabled(out var value) && IsEnabled(value)
                && !databaseAccess.ReadAutoUpdateSettingsShown(machineName);
        }

        public bool SetAutoUpdateSettingsShown(string machineName) => databaseAccess.WriteAutoUpdateSettingsShown(machineName);

        public void SetAutoUpdateSettingsEnabled(bool shouldOverrideSettings)
        {
            databaseAccess.WriteAutoUpdateSettingsEnabled(shouldOverrideSettings ? EnabledValue : "False");
        }

        private static bool IsEnabled(string value)
        {
            return string.Equals(value, EnabledValue, StringComparison.OrdinalIgnoreCase);
        }
    }
}
