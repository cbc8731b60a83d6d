/*
 * Hands out IConnection instances through one parameterless Get method.
 */
namespace Rallato.Persist.Common
{
    public interface IConnectionDao

    {
        IConnection Get();
    }
}
