/*
 * Reads and writes the major and minor auto-download flags kept in an options table, through a
 * DatabaseAccess instance the class creates itself. Reads turn the stored text into a bool, and
 * writes pass the bool straight to DatabaseAccess and return its success flag.
 */
using Rallato.InstallHelper.Classes;

using TallaZa.Interfaces;

namespace TallaZa.BusinessLogic
{
    public class AutoUpdateSettingsHelper: IAutoUpdateSettingsHelper
    {
        #region Constants
        private const string ENABLED_VALUE = "True";
        #endregion Constants

        #region Fields
        private readonly DatabaseAccess databaseAccess;
        #endregion Fields

        #region Constructors
        public AutoUpdateSettingsHelper()
        {
            databaseAccess = new DatabaseAccess();
        }
        #endregion Constructors

        #region Methods
        #region Varifier Methods
        #region Internal
        public bool IsMajorUpdatesEnabled()
        {
            bool result = false;
            // The out value is only looked at when the read reports that the setting exists; a
            // missing setting leaves the result false.
            bool settingExists = databaseAccess.ReadAutoDownloadMajorEnabledFromOptionsTable(out string settingValue);
            if (settingExists)
            {
                // The comparison ignores case: stored "True", "TRUE" or "true" give true, while
                // "False", "1" or any other text give false.
                result = settingValue.ToUpperInvariant() == ENABLED_VALUE.ToUpperInvariant();
            }

            return result;
        }

        public bool IsMinorUpdatesEnabled()
        {
            bool result = false;
            bool settingExists = databaseAccess.ReadAutoDownloadMinorEnabledFromOptionsTable(out string settingValue);
            if (settingExists)
            {
                result = settingValue.ToUpperInvariant() == ENABLED_VALUE.ToUpperInvariant();
            }

            return result;
        }

        public bool SetMajorUpdatesEnabled(bool isEnabled)
        {
            return databaseAccess.WriteAutoDownloadMajorEnabledToOptionsTable(isEnabled);
        }

        public bool SetMinorUpdatesEnabled(bool isEnabled)
        {
            return databaseAccess.WriteAutoDownloadMinorEnabledToOptionsTable(isEnabled);
        }
        #endregion Internal
        #endregion Varifer Methods
        #endregion Methods
    }
}
