/*
 * Groups fixed INI section names, key names and values, plus registry status strings, as nested
 * constant classes, so callers write paths such as Constants.IniSections.AutoCheckKeys.Flag.
 */
namespace TallaZa
{
    public static class Constants
    {
        public static class IniSections
        {
            public const string NetworkWide = "NetworkWide";
            /// <summary>
            /// The section text AUTOCHECK and the NetworkWide key Auto_Check, whose text is
            /// AutoCheck, are separate constants with different casing.
            /// </summary>
            public const string AutoCheck = "AUTOCHECK";

            public static class NetworkWideKeys
            {
                public const string ResumeDate = "ResumeDate";
                public const string AutoDownLoad = "AutoDownLoad";
                public const string AutoInstall = "AutoInstall";
                public const string Auto_Check = "AutoCheck";

                public static class DefaultValues
                {
                    public const string Disabled = "0";
                    public const string Enabled = "1";
                }
            }

            public static class AutoCheckKeys
            {
                public const string Flag = "Flag";
                public const string StartCheckDate = "StartCheckDate";
                public const string StartCheckTime = "StartCheckTime";
                public const string CheckPref = "CheckPref";
                public const string Checked_by_WS = "Checked_by_WS";

                public static class FlagValues
                {
                    /// <summary>
                    /// Only the failure and in-progress flag values are named here; no other flag
                    /// value has a constant.
                    /// </summary>
                    public const string LastCheckFailed = "0";
                    public const string CheckInProgress = "2";
                }
            }
        }

        public static class RegistryValues
        {
            public const string FAILED_INSTALL_STATUS = "Failed";
            public const string IN_PROGRESS_INSTALL_STATUS = "InProgress";
        }
    }
}
