namespace Rallato.Common.UserDefs
{
    /// <summary>
    /// A user of the practice. 080's MainDCSettings names it in a using alias (CurrUserInfo) only; no member is read.
    /// </summary>
    public class User
    {
    }
}
