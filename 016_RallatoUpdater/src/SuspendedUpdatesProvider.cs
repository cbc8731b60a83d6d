using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Updater.Interfaces;
using Rallato.Updater.MiscClasses;

namespace Rallato.Updater
{
    /// <summary>
    /// Updates that the user suspended, kept in the settings file's [SuspendedUpdates] section: one key a
    /// package code, whose value is the obfuscated date the suspension ends. A package stays suspended
    /// while that date is after today.
    /// </summary>
    public class SuspendedUpdatesProvider : BaseIniProvider
    {
        private const string SuspendedSection = "SuspendedUpdates";

        public SuspendedUpdatesProvider(string iniFileName, IIocContainer container)
            : base(iniFileName, container)
        {
        }

        public List<string> SuspendedUpdateIDs { get; } = new List<string>();

        /// <summary>
        /// Reads which of the listed packages are suspended now.
        /// </summary>
        public void Initialize(List<LocalUpdateItem> localUpdateList)
        {
            SuspendedUpdateIDs.Clear();
            foreach (var item in localUpdateList ?? new List<LocalUpdateItem>())
            {
                if (TryGetEndDate(item.PKGCODE, out var endDate) && endDate.Date > DateTime.Today && !SuspendedUpdateIDs.Contains(item.PKGCODE))
                {
                    SuspendedUpdateIDs.Add(item.PKGCODE);
                }
            }
        }

        public bool IsSuspended(string packageCode)
        {
            return SuspendedUpdateIDs.Contains(packageCode);
        }

        /// <summary>
        /// Removes a suspension whose end date has come.
        /// </summary>
        public void CheckSuspendExpired(string packageCode)
        {
            if (TryGetEndDate(packageCode, out var endDate) && endDate.Date <= DateTime.Today)
            {
                IniSettingsAdapter.RemoveIniValue(SuspendedSection, packageCode);
                SuspendedUpdateIDs.Remove(packageCode);
            }
        }

        /// <summary>
        /// Returns the INI write's result: 0 when the suspension could not be stored.
        /// </summary>
        public int Suspend(string packageCode, PostponePeriod period)
        {
            var result = IniSettingsAdapter.WriteIniString(SuspendedSection, packageCode, PrepareObfuscatedStringForIni(period));
            if (result != 0 && period != PostponePeriod.None && !SuspendedUpdateIDs.Contains(packageCode))
            {
                SuspendedUpdateIDs.Add(packageCode);
            }
            return result;
        }

        private bool TryGetEndDate(string packageCode, out DateTime endDate)
        {
            endDate = default(DateTime);
            return !string.IsNullOrEmpty(packageCode)
                && TryGetIniValue(SuspendedSection, packageCode, out var encoded)
                && TryGetDateFromEncodedString(encoded, out endDate);
        }
    }
}
