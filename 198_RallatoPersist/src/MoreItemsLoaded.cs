/*
 * Declares a void callback type that takes one ThreadLoadInfo argument.
 */
namespace Rallato.Persist
{
    public delegate void MoreItemsLoaded(ThreadLoadInfo info);
}
