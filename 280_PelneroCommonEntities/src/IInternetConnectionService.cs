/*
 * Declares a single check of whether the user has an internet connection.
 */
namespace Pelnero.Common.Entities
{
    public interface IInternetConnectionService
    {
        bool DoesUserHaveInternetConnection();
    }
}
