namespace Rallato.Common.Security
{
    /// <summary>
    /// handles management of business user/login system lifecycle
    /// </summary>
    public interface ISecurityService
    {
        /// <summary>
        /// Checks if the currently logged in user has permission to perform the 
        /// provided task (this can also be checked using IUserLogin)
        /// </summary>
        bool VerifyUserAccess(EPermission checkPermission);
    }
}
