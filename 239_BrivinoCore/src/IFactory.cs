/*
 * Generic creation contract whose out T lets an IFactory<Derived> be used where IFactory<Base> is
 * expected.
 */
namespace Brivino.Core
{
    public interface IFactory<out T>
    {
        T Make();
    }
}
