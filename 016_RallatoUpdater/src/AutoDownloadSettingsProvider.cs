/*
 * Reads and writes the updater's automatic download, install and check settings in an INI file,
 * using INI and decoding helpers it inherits from the base provider. Two sections are used.
 * NetworkWide holds the AutoDownLoad and AutoInstall switches and an encoded ResumeDate that
 * postpones checks. AUTOCHECK records when the last check started, its status flag and the
 * workstation name. The postpone methods write ResumeDate, and the validate and repair pair keeps
 * it within thirty days of today. IsAutoCheckForUpdatesNeededToday reads back what
 * WriteCheckForUpdateDateAndTime and WriteCheckForUpdateStatus stored. The two Set methods let
 * adapter exceptions propagate, while most other writers swallow them.
 */
using System;
using System.Globalization;
using Rallato.Updater.Enums;
using Rallato.Updater.Interfaces;
using Rallato.Updater.MiscClasses;

namespace Rallato.Updater
{
    public class AutoDownloadSettingsProvider : BaseIniProvider
    {
        /// <summary>
        /// Section and key names and the stored values used in the INI file, with each set of keys
        /// grouped under the section it belongs to.
        /// </summary>
        private static class IniSections
        {
            public const string NetworkWide = "NetworkWide";

            public const string AutoCheck = "AUTOCHECK";

            public static class AutoCheckKeys
            {
                public const string Flag = "Flag";

                public const string StartCheckDate = "StartCheckDate";

                public const string StartCheckTime = "StartCheckTime";

                public const string CheckPref = "CheckPref";

                public const string Checked_by_WS = "Checked_by_WS";

                /// <summary>
                /// Stored Flag values compared in IsNeedToCheckToday; a missing Flag is read as
                /// LastCheckFailed.
                /// </summary>
                public static class FlagValues
                {
                    public const string LastCheckFailed = "0";

                    public const string CheckInProgress = "2";
                }
            }

            public static class NetworkWideKeys
            {
                public const string ResumeDate = "ResumeDate";

                public const string AutoDownLoad = "AutoDownLoad";

                public const string AutoInstall = "AutoInstall";

                public const string AutoCheck = "AutoCheck";

                /// <summary>
                /// Switches are stored as the text 1 or 0; any other stored text, or a missing key,
                /// reads as disabled because only an exact match with Enabled returns true.
                /// </summary>
                public static class DefaultValues
                {
                    public const string Disabled = "0";
                    public const string Enabled = "1";
                }
            }
        }

        /// <summary>
        /// Builds its own IocContainer; use the other constructor to supply the services from
        /// outside.
        /// </summary>
        public AutoDownloadSettingsProvider(string iniFileName)
            : base(iniFileName, new IocContainer())
        {
        }

        public AutoDownloadSettingsProvider(string iniFileName, IIocContainer container)
            : base(iniFileName, container)
        {
        }

        /// <summary>
        /// True only when a readable ResumeDate is strictly after today: a stored date one day
        /// ahead gives true, today's date gives false, and a missing or undecodable value gives
        /// false.
        /// </summary>
        public bool IsAutoCheckForUpdatesPostponed()
        {
            bool result = false;

            if (TryGetResumeDateFromIni(out DateTime resumeDate))
            {
                result = resumeDate.Date.CompareTo(DateTime.Today) > 0;
            }

            return result;
        }

        public bool IsAutoInstallEnabled()
        {
            return GetIniValueOrDefault(
                IniSections.NetworkWide,
                IniSections.NetworkWideKeys.AutoInstall,
                IniSections.NetworkWideKeys.DefaultValues.Disabled
            )
            == IniSections.NetworkWideKeys.DefaultValues.Enabled;
        }

        /// <summary>
        /// Returns true when the adapter's write result is nonzero; adapter exceptions are not
        /// caught here, and SaveAutoDownloadSettings catches them and reports false.
        /// </summary>
        public bool SetIsAutoInstallEnabled(bool isAutoInstallEnabled)
        {
            var valueToSet = isAutoInstallEnabled ? IniSections.NetworkWideKeys.DefaultValues.Enabled : IniSections.NetworkWideKeys.DefaultValues.Disabled;
            return IniSettingsAdapter.WriteIniString(
                IniSections.NetworkWide, 
                IniSections.NetworkWideKeys.AutoInstall, 
                valueToSet
                ) != 0;
        }

        public bool SetIsAutoDownLoadEnabled(bool isAutoDownLoadEnabled)
        {
            var valueToSet = isAutoDownLoadEnabled ? IniSections.NetworkWideKeys.DefaultValues.Enabled : IniSections.NetworkWideKeys.DefaultValues.Disabled;
            return IniSettingsAdapter.WriteIniString(
                IniSections.NetworkWide,
                IniSections.NetworkWideKeys.AutoDownLoad,
                valueToSet
                ) != 0;
        }

        /// <summary>
        /// Same read-and-compare rule as IsAutoInstallEnabled, applied to the AutoDownLoad key.
        /// </summary>
        public bool IsAutoDownloadEnaled()
        {
            return GetIniValueOrDefault(
                IniSections.NetworkWide,
                IniSections.NetworkWideKeys.AutoDownLoad,
                IniSections.NetworkWideKeys.DefaultValues.Disabled
            ) == IniSections.NetworkWideKeys.DefaultValues.Enabled;
        }

        /// <summary>
        /// Formats the resume date as a short date in the current culture, so the text differs by
        /// locale; returns an empty string when no readable date is stored.
        /// </summary>
        public string GetResumeDateString()
        {
            string result = string.Empty;

            if (TryGetResumeDateFromIni(out DateTime resumeDate))
            {
                result = resumeDate.ToString("d", CultureInfo.CurrentCulture);
            }

            return result;
        }

        public bool SaveAutoDownloadSettings(bool isAutoDownloadEnabled, bool isAutoInstallEnabled)
        {
            bool result;

            try
            {
                // Removing obsolete settings
                IniSettingsAdapter.RemoveIniValue(IniSections.NetworkWide, IniSections.NetworkWideKeys.AutoCheck);

                IniSettingsAdapter.RemoveIniValue(IniSections.AutoCheck, IniSections.AutoCheckKeys.CheckPref);

                // The non-short-circuit &= still runs the install write when the download write
                // fails, so both keys are attempted; the result is true only if both writes return
                // nonzero.
                result = SetIsAutoDownLoadEnabled(isAutoDownloadEnabled);

                result &= SetIsAutoInstallEnabled(isAutoInstallEnabled);
            }
            catch
            {
                // Any exception, including one from the key removals, reports the whole save as
                // failed even if some writes had already happened.
                result = false;
            }

            return result;
        }

        /// <summary>
        /// PostponePeriod.None writes nothing and returns 1; otherwise the adapter's write result
        /// is returned, and the initial 1 is returned if the write throws. The value is encoded
        /// before the try block, so exceptions there reach the caller.
        /// </summary>
        public int PostponeAutoCheckForUpdates(PostponePeriod period)
        {
            int result = 1;

            if (period != PostponePeriod.None)
            {
                var obfuscatedString = PrepareObfuscatedStringForIni(period);

                try
                {
                    result = IniSettingsAdapter.WriteIniString(IniSections.NetworkWide, IniSections.NetworkWideKeys.ResumeDate, obfuscatedString);
                }
                catch
                {
                    // Failed to write to INI
                }
            }

            return result;
        }

        public int ResumeAutoCheckForUpdates()
        {
            // Writes null as the ResumeDate value; returns the adapter result, or 0 if the write
            // throws.
            var result = 0;
            try
            {
                result = IniSettingsAdapter.WriteIniString(IniSections.NetworkWide, IniSections.NetworkWideKeys.ResumeDate, null);
            }
            catch
            {
                // Failed to write to INI
            }

            return result;
        }

        /// <summary>
        /// Validator for IniResumeDate settings.
        /// </summary>
        /// <returns>False if obfuscated resume date string from INI is wrong or it is larger than current date + 30 days.</returns>
        public bool IsPostponeAutoCheckForUpdatesSettingsValid()
        {
            var isValid = false;

            if (TryGetResumeDateFromIni(out DateTime resumeDate))
            {
                var resumeDay = resumeDate.Date;
                // The limit is counted from today, not from when the postpone was written: with
                // today as day 1 the limit is day 31, so a stored resume day 32 is invalid while
                // day 31 is valid.
                var futureMonth = DateTime.Today.AddDays(30d);

                isValid = resumeDay.CompareTo(futureMonth) <= 0; // resume date is less or equal than (today + 30 days)
            }

            return isValid;
        }

        public void RepairPostponeAutoCheckForUpdatesSettings()
        {
            // Overwrites ResumeDate with a fresh Month postpone counted from now; the write result
            // is ignored.
            PostponeAutoCheckForUpdates(PostponePeriod.Month);
        }

        public bool IsAutoCheckForUpdatesNeededToday()
        {
            bool result;

            // Passed to IsNeedToCheckToday, which compares the stored check date and time against
            // it.
            DateTimeFormats today = new DateTimeFormats();

            bool isGetDateSuccessful = TryGetIniValue(IniSections.AutoCheck, IniSections.AutoCheckKeys.StartCheckDate, out string iniEncodedDate);
            bool isGetTimeSuccessful = TryGetIniValue(IniSections.AutoCheck, IniSections.AutoCheckKeys.StartCheckTime, out string iniEncodedTime);

            if (isGetDateSuccessful && isGetTimeSuccessful)
            {
                // Both values must decode; a failure in either one forces a check.
                bool isDecodeDateSuccessful = ObfuscationService.TryDeObfuscate(iniEncodedDate, out string checkDate);
                bool isDecodeTimeSuccessful = ObfuscationService.TryDeObfuscate(iniEncodedTime, out string checkTime);

                if (isDecodeDateSuccessful && isDecodeTimeSuccessful)
                {
                    result = IsNeedToCheckToday(today, checkDate, checkTime);
                }
                else
                {
                    result = true;  // Something's wrong with values that we got from INI, therefore we need to re-check
                }
            }
            else
            {
                result = true;   // We can't get date or time or even both from INI, that means that there were no updates
                                 // check for today. return true
            }

            return result;
        }

        public void WriteCheckForUpdateDateAndTime(DateTime dateTime)
        {
            // Invariant MM/dd/yyyy and HH:mm:ss text is what IsNeedToCheckToday later joins with a
            // space and compares. Encoding runs outside the try, so its exceptions reach the
            // caller.
            var obfuscatedDate = ObfuscationService.ObfuscateBase64(dateTime.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));

            var obfuscatedTime = ObfuscationService.ObfuscateBase64(dateTime.ToString("HH:mm:ss", CultureInfo.InvariantCulture));

            try
            {
                // Date and time are separate writes: if the time write throws after the date write
                // succeeded, the stored date no longer matches its time.
                IniSettingsAdapter.WriteIniString(IniSections.AutoCheck, IniSections.AutoCheckKeys.StartCheckDate, obfuscatedDate);

                IniSettingsAdapter.WriteIniString(IniSections.AutoCheck, IniSections.AutoCheckKeys.StartCheckTime, obfuscatedTime);
            }
            catch
            {
                // Failed to write to INI
            }
        }

        public void WriteCheckForUpdateStatus(AutoCheckForUpdateStatuses status)
        {
            try
            {
                // Stores the enum's numeric value as text, so a status whose value is 2 matches
                // FlagValues.CheckInProgress when read back.
                IniSettingsAdapter.WriteIniString(IniSections.AutoCheck, IniSections.AutoCheckKeys.Flag, ((int)status).ToString());
            }
            catch
            {
                // Failed to write to INI
            }
        }

        public void WriteWorkstationsName(string workstationName)
        {
            try
            {
                // The workstation name is written as given, without encoding.
                IniSettingsAdapter.WriteIniString(IniSections.AutoCheck, IniSections.AutoCheckKeys.Checked_by_WS, workstationName);
            }
            catch
            {
                // Failed to write to INI
            }
        }

        /// <summary>
        /// Returns true when a check should run: the stored date is another day, or it is today,
        /// the Flag still says a check is in progress and more than one minute has passed since the
        /// stored time. Any exception, such as an unparsable date, also yields true.
        /// </summary>
        private bool IsNeedToCheckToday(DateTimeFormats datenow, string checkDate, string checkTime)
        {
            bool result = false;

            try
            {
                // if checkDate is in M-d-yyyy format, then it needs to be parsed and
                // converted to MM/dd/yyyy format to properly calculate the difference
                // between current date and check date.
                if (checkDate.Contains("-"))
                {
                    // Hyphenated dates are parsed as M-d-yyyy with en-US rules and rewritten as
                    // MM/dd/yyyy, so a single-digit month and day gain leading zeros; a hyphenated
                    // string in any other layout throws and forces a check.
                    checkDate = DateTime.ParseExact(checkDate, "M-d-yyyy", new System.Globalization.CultureInfo("en-US", true))
                        .ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                }
                if (!datenow.SameDay(checkDate))
                {
                    result = true;
                }
                else
                {
                    // On the same day, a Flag that is missing or holds anything other than
                    // CheckInProgress means today's check already ran, so the method returns
                    // false.
                    if (GetIniValueOrDefault(IniSections.AutoCheck, IniSections.AutoCheckKeys.Flag, IniSections.AutoCheckKeys.FlagValues.LastCheckFailed)
                        == IniSections.AutoCheckKeys.FlagValues.CheckInProgress
                        && datenow.TimeSpanInMinutes(checkDate + " " + checkTime, true) > 1)
                    {
                        result = true;
                    }
                }
            }
            catch
            {
                result = true;
            }

            return result;
        }

        private bool TryGetResumeDateFromIni(out DateTime iniDate)
        {
            bool result = false;
            // Returns false with default(DateTime) when ResumeDate is absent; otherwise the
            // decoder's result decides both the return value and the date.
            iniDate = default(DateTime);

            if (TryGetIniValue(IniSections.NetworkWide, IniSections.NetworkWideKeys.ResumeDate, out var obfuscatedString))
            {
                result = TryGetDateFromEncodedString(obfuscatedString, out iniDate);
            }

            return result;
        }
    }
}
