using Rallato.InstallHelper.Classes;

namespace Rallato.Updater
{
    /// <summary>
    /// The updater's auto-download settings in admin.options (section AutoDownloadSettings), read
    /// through the install helper's DatabaseAccess; a flag is on only when its value reads "True".
    /// </summary>
    public class DbAccessHelper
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

        public bool IsMajorUpdatesEnabled()
        {
            return databaseAccess.ReadAutoDownloadMajorEnabledFromOptionsTable(out var value) && IsEnabled(value);
        }

        public bool IsMinorUpdatesEnabled()
        {
            return databaseAccess.ReadAutoDownloadMinorEnabledFromOptionsTable(out var value) && IsEnabled(value);
        }

        private static bool IsEnabled(string value)
        {
            return string.Equals(value, EnabledValue, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
