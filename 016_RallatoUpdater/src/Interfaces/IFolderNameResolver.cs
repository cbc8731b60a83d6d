/*
 * Maps an alias to a folder name through one method.
 */
namespace Rallato.Updater.Interfaces
{
    public interface IFolderNameResolver
    {
        string ResolveFolderNameFromAlias(string alias);
    }
}
