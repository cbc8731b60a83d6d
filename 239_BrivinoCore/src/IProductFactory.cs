/*
 * Exposes the application name and support contact strings as read-only properties, implemented by
 * ProductFactory.
 */
namespace Brivino.Core
{
    public interface IProductFactory
    {
        string ApplicationName { get; }
        string SupportName { get; }
        string SupportPhoneNumber { get; }
    }
}
