using System;


namespace Rallato.Common.Security
{
    /// <summary>
    /// Describes the account state for the currently logged in user account
    /// </summary>
    [Flags]
    public enum EAccountState : short
    {
        /// <summary>
        /// These are flag bits, so a locked account can also be expired (0x1 | 0x2 = 3), and zero
        /// means neither.
        /// </summary>
        AccountLocked = 0x1,
        Expired = 0x2,
    }
}
