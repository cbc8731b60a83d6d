/*
 * Declares one call that sets up database access and reports success.
 */
namespace Rallato.SocketService
{
    public interface IDllHelper
    {
        bool InitDbAccess();
    }
}
