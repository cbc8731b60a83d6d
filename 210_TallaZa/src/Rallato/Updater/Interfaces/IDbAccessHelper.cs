/*
 * Declares the database operations the updater relies on: reading a version string and the serial
 * number, getting and setting the minor and major update flags, reading computer entries stamped
 * with a DateTime, and tracking for each machine whether the auto-update settings have been shown.
 */
using System;
using System.Collections.Generic;

namespace Rallato.Updater.Interfaces
{
    public interface IDbAccessHelper
    {
        bool ReadCdtVersion(out string cdtVersion);
        string GetSerialNumber();
        bool IsMinorUpdatesEnabled();
        bool IsMajorUpdatesEnabled();
        bool SetMajorUpdatesEnabled(bool isEnabled);
        bool SetMinorUpdatesEnabled(bool isEnabled);
        bool ReadSysReqInfoFromOptionsTable(out List<KeyValuePair<DateTime, string>> computersList);
        bool IsAutoUpdateSettingsAlreadyEnabled();
        bool NeedToShowAutoUpdateSettingsEnabled(string machineName);
        bool SetAutoUpdateSettingsShown(string machineName);
        void SetAutoUpdateSettingsEnabled(bool shouldOverrideSettings);
    }
}
