using eDex.DataRecords;

namespace eDex
{
    /// <summary>
    /// eDex's practice-wide settings (admin.options, section eDex): LockOut, the idle time in
    /// milliseconds after which the window locks (0: never).
    /// </summary>
    public class SettingsRecord
    {
        public SettingsRecord()
        {
            LockDelay = PelneroConnection.ExecuteScalar("SELECT CAST(optionvalue AS INTEGER) FROM admin.options WHERE optionsection = 'eDex' AND optionkey = 'LockOut'");
        }

        public long LockDelay { get; set; }

        public void Save()
        {
            PelneroConnection.UpdateLockoutValue(LockDelay);
        }
    }
}
