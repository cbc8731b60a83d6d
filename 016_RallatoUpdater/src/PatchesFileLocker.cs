using System.Diagnostics;
using System.IO;
using System.Threading;
using Rallato.Updater.Interfaces;

namespace Rallato.Updater
{
    /// <summary>
    /// Keeps two updaters from writing a patches file at once: an exclusive lock file beside it
    /// ("Patches.lck" in a folder, or "&lt;file&gt;.lck" for a file).
    /// </summary>
    public class PatchesFileLocker : IPatchesFileLocker
    {
        private const int DefaultTimeout = 30000;
        private const int RetryInterval = 250;

        private readonly IFileSystemHelper fileSystemHelper;
        private readonly string lockFileName;
        private FileStream lockStream;

        public PatchesFileLocker(string patchesFilePath, IIocContainer container)
        {
            fileSystemHelper = container.ResolveFileSystemHelper();
            lockFileName = Directory.Exists(patchesFilePath) ? Path.Combine(patchesFilePath, "Patches.lck") : patchesFilePath + ".lck";
        }

        public bool TryLock() => TryLock(DefaultTimeout);

        /// <summary>
        /// Tries until the timeout (milliseconds) has passed.
        /// </summary>
        public bool TryLock(int timeout)
        {
            if (lockStream != null)
            {
                return true;
            }
            var watch = Stopwatch.StartNew();
            while (!fileSystemHelper.TryGetFileLock(lockFileName, out lockStream))
            {
                if (watch.ElapsedMilliseconds >= timeout)
                {
                    return false;
                }
                Thread.Sleep(RetryInterval);
            }
            return true;
        }

        public void Unlock()
        {
            if (lockStream != null)
            {
                lockStream.Dispose();
                lockStream = null;
                fileSystemHelper.DeleteFile(lockFileName);
            }
        }

        public void Dispose() => Unlock();
    }
}
