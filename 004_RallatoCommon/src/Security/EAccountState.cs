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
        // An expired password is one the user must change at the next logon (240 reads bit 0x2 as that).
        MustChangePasswordAtLogon = Expired
    }
}
