/*
 * Reads and writes updater settings: version, serial number, update-enable flags, per-machine
 * settings prompts and system requirement info.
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
        /// <summary>
        /// Returns success and fills a list of date and text pairs from the options table.
        /// </summary>
        bool ReadSysReqInfoFromOptionsTable(out List<KeyValuePair<DateTime, string>> computersList);
        bool IsAutoUpdateSettingsAlreadyEnabled();
        bool NeedToShowAutoUpdateSettingsEnabled(string machineName);
        bool SetAutoUpdateSettingsShown(string machineName);
        void SetAutoUpdateSettingsEnabled(bool shouldOverrideSettings);
    }
}
