using Rallato.PORep.Misc;

namespace Rallato.SocketService
{
    /// <summary>
    /// The interface for data services, this interface is used to get data services
    /// relevent data from pelnero database.
    /// </summary>
    public interface IDataServicesConnectionDao
    {
        /// <summary>
        /// Has the user information changed since last check, used to determine if connection credentials need to be changed
        /// </summary>
        /// <returns>True if user info has changed, the calling app can use the GetUserInfo to obtain that information if necessary</returns>
        bool HasUserInfoChanged();

        /// <summary>
        /// Get the pelnero user information for the current user, if it hasn't changed, the cached user information will be returned
        /// </summary>
        /// <returns>The user information</returns>
        esUserInfoRecord GetUserInfo();

        /// <summary>
        /// Get the api gateway URL from the GeneralInformation table in the common dataspace of pelnero db
        /// </summary>
        /// <returns>The URL if found otherwise null</returns>
        string GetApigeeUrl();

        /// <summary>
        /// Get the socket URL from the GeneralInformation table in the common dataspace of pelnero db
        /// </summary>
        /// <returns>The URL if found otherwise null</returns>
        string GetSocketUrl();
    }
}
