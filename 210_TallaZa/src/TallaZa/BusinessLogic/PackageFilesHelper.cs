/*
 * Keeps an in-memory map from package name to a timestamp that threads can share, with lookup,
 * add-or-update and remove operations built on ConcurrentDictionary; nothing is stored anywhere
 * else, so each instance starts empty.
 */
using System;
using System.Collections.Concurrent;

using TallaZa.Interfaces;

namespace TallaZa.BusinessLogic
{
    public class PackageFilesHelper : IPackageFilesHelper
    {
        #region Fields
        private readonly ConcurrentDictionary<string, DateTime> packageStatus = new ConcurrentDictionary<string, DateTime>();
        #endregion Fields

        #region Methods
        #region Internal
        public bool TryGetPackageFileStatus(string package, out DateTime timeStamp)
        {
            return packageStatus.TryGetValue(package, out timeStamp);
        }

        public bool SetPackageFileStatus(string package, DateTime timeStamp)
        {
            bool result;
            // The update uses the value just read as the comparand. If another thread changes or
            // removes the entry between the read and the write, TryUpdate (or TryAdd, when the
            // entry appeared meanwhile) returns false instead of overwriting it.
            if (TryGetPackageFileStatus(package, out DateTime oldTimeStamp))
            {
                result = packageStatus.TryUpdate(package, timeStamp, oldTimeStamp);
            }
            else
            {
                result = packageStatus.TryAdd(package, timeStamp);
            }

            return result;
        }

        public bool TryRemovePackageFileStatus(string package)
        {
            return packageStatus.TryRemove(package, out DateTime value);
        }
        #endregion Internal
        #endregion Methods
    }
}
