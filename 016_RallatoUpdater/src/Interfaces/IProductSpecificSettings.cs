/*
 * Exposes read-only product values such as caption, names, ID, registry subkey, folders, share and
 * expected executable.
 */
namespace Rallato.Updater.Interfaces
{
    public interface IProductSpecificSettings
    {
        string Caption { get; }
        string PMName { get; }
        string ProductID { get; }
        string ProductName { get; }
        string RegistrySubKey { get; }
        string DataFolder { get; }
        string ShareName { get; }
        string DataVersionSection { get; }
        string CommonLocalFolder { get; }
        string ExeExpectedFile { get; }
    }
}
