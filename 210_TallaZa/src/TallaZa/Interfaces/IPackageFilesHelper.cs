/*
 * Declares setting, reading and removing a timestamp kept per package; reads and removals report
 * success as a bool.
 */
using System;

namespace TallaZa.Interfaces
{
    public interface IPackageFilesHelper
    {
        bool SetPackageFileStatus(string package, DateTime timeStamp);
        bool TryGetPackageFileStatus(string package, out DateTime timeStamp);
        bool TryRemovePackageFileStatus(string package);
    }
}
