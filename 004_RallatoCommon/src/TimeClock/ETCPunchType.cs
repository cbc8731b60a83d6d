namespace Rallato.Common.TimeClock
{
    /// <summary>
    /// Enum representing various types of punchs that can be made in time clock
    /// </summary>
    public enum ETCPunchType : byte
    {
        NotPunched = 0,
        /// <summary>
        /// ManualPunch is set to 1, so the members after it are 2, 3 and 4.
        /// </summary>
        ManualPunch = 1,
        AutoPunch,
        ModifiedPunch,
        DeletedPunch,
    }
}
