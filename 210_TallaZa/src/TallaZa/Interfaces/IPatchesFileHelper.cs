/*
 * Declares a lookup of a package's folder from a patches file, by package id.
 */
namespace TallaZa.Interfaces
{
    public interface IPatchesFileHelper
    {
        string GetPackageFolder(string patchesFilePath, string packageId);
    }
}
