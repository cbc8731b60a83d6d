/*
 * Provides the data the NPS flow needs. The user id comes from the login, the practice id is the
 * serial number, and the version is the running executable's file version. A per-user last-prompt
 * date and a wait time are kept in the NetPromoterScore section of the options store. Dates are
 * stored as yyyyMMdd strings. Reads fall back to neutral values instead of throwing when stored
 * text is missing or malformed.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Rallato.Common;
using Rallato.PORep.Misc;
using Rallato.Shared.Legacy;
using NetPromoterScore.Interfaces;

namespace NetPromoterScore
{
    public class NetPromoterScoreDao : INetPromoterScoreDao
    {
        private const string DateFormat = "yyyyMMdd";
        private const string MillisecondTimeToWait = "NetPromoterTimeToWait";
        /// <summary>
        /// 300000 ms is five minutes.
        /// </summary>
        private const string DefaultTimeToWait = "300000";

        public string GetUserId()
        {
            return Password.GetLoggedUserId();
        }

        public string GetPracticeId()
        {
            return LegacyFuncs.GetSerialNumber();
        }

        public string GetPelneroVersion()
        {
            // Path of the current process's main executable; FileVersion comes from its version
            // resource and may be null.
            var fileName = Process.GetCurrentProcess().MainModule.FileName;
            if (fileName != null)
            {
                var version = FileVersionInfo.GetVersionInfo(fileName);
                // Returns the version only when version info was obtained; otherwise it falls
                // through to an empty string.
                if (version != null) return version.FileVersion;
            }

            return string.Empty;
        }

        protected virtual string GetOptionsValue(string optionSection, string optionKey, string defaultValue)
        {
            return OptionsRecord.GetOptionsValue(optionSection, optionKey, defaultValue);
        }

        protected virtual bool SetOptionsValue(string optionSection, string optionKey, string value)
        {
            return OptionsRecord.SetOptionsValue(optionSection, optionKey, value);
        }

        public DateTime GetLastPromptDate(string userId)
        {
            // The key is per user, so a user id of "u1" reads "u1_NpsLastPromptDate"; an empty id
            // gives "_NpsLastPromptDate".
            var optionKey = $"{userId}_NpsLastPromptDate";
            var optionValue = GetOptionsValue(OptionSection.NetPromoterScore.ToString(), optionKey, string.Empty);

            // Missing or malformed text returns MinValue, which reads as never prompted.
            if (!DateTime.TryParseExact(optionValue, DateFormat, DateTimeFormatInfo.InvariantInfo,
                DateTimeStyles.None, out DateTime result))
            {
                return DateTime.MinValue;
            }

            return result;
        }

        public bool SetLastPromptDate(string userId)
        {
            var optionKey = $"{userId}_NpsLastPromptDate";
            // Stores today's date only, through the overridable clock.
            var optionValue = GetCurrentDate().ToString(DateFormat);

            return SetOptionsValue(OptionSection.NetPromoterScore.ToString(), optionKey, optionValue);
        }

        public long GetTimeToWaitInMilliseconds()
        {
            // If parsing fails, result stays 0. A stored value such as "abc" therefore yields a
            // wait of 0 ms rather than the default.
            long.TryParse(
                GetOptionsValue(OptionSection.NetPromoterScore.ToString(), MillisecondTimeToWait, DefaultTimeToWait),
                out var result);

            return result;
        }

        /// <summary>
        /// Virtual so the current date can be replaced, for example to fix the day.
        /// </summary>
        protected virtual DateTime GetCurrentDate()
        {
            return DateTime.Now.Date;
        }
    }
}
