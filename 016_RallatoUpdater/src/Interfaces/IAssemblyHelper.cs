/*
 * Returns the name of the calling assembly, kept behind an interface.
 */
namespace Rallato.Updater.Interfaces
{
    public interface IAssemblyHelper
    {
        string GetCallingAssemblyName();
    }
}
