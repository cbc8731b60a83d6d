using System;
using System.IO;
using System.Threading;

using IFileSystemHelper = Rallato.Updater.Interfaces.IFileSystemHelper;

using TallaZa.Interfaces;

namespace TallaZa.BusinessLogic
{
    /// <summary>
    /// Attempts to lock access to any networked location.
    /// If there's any problem with locking the file, 
    /// the "caller" receives 'false' which indicates a problem.
    /// dispose() closes the 'locker' file login the networked location 
    /// and that immediately unlocks it for other workstations/servers.
    /// </summary>
    public class FileAccessLocker : IFileAccessLocker, IDisposable
    {
        #region Constants
        private const string LOCK_FILE_NAME_PREFIX = "_lock";
        private const int TIMER_TICK_INTERVAL = 200;
        private const int DEFAULT_TIMOUT = 8000;
        #endregion Constants

        #region Fields
        private readonly string lockFullName;

        private FileStream _lock;
        private bool bIsOpen;

        private readonly IFileSystemHelper fileSystemHelper;
        #endregion Fields

        #region Constructors
        public FileAccessLocker(string filePath, string fileName, IIocContainer container)
        {
            fileSystemHelper = container.ResolveFileSystemHelper();
            string lockFile = LOCK_FILE_NAME_PREFIX;
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                lockFile += "_" + fileName;
            }
            lockFullName = Path.Combine(filePath, lockFile);
        }
        #endregion Constructors

        #region methods
        /// <summary>
        /// Create a lock file and issue FileShare.None to prevent further
        /// locking related to this lock file.
        /// </summary>
        /// <returns>true - if lock file was created and locked.</returns>
        public bool TryLock()
        {
            bool result = false;

            int lockwait = DEFAULT_TIMOUT;
            int timeout = DEFAULT_TIMOUT;
            int tryCount = 3;

            do
            {
                fileSystemHelper.ResetFileAtribute(lockFullName);

                if (fileSystemHelper.TryGetFileLock(lockFullName, out _lock))
                {
                    result = true;
                    bIsOpen = true;
                }

                Thread.Sleep(TIMER_TICK_INTERVAL);
                timeout -= TIMER_TICK_INTERVAL;

                if (timeout <= 0)
                {
                    timeout = lockwait;
                    tryCount--;
                }

                if (tryCount == 1) //try to clear lock files, before last tryout
                {
                    ClearLockFiles();
                }

            } while (!bIsOpen && (tryCount > 0));

            return result;
        }

        /// <summary>
        /// lockedFile is currently locked.  
        /// So move the lock file contents to one with a unique name (tmplock) 
        /// in the "ToDelete" folder relative to the other users and then go on...
        /// Also delete all tmplock files in the folder.
        /// This is primarily for conversions where some lockfiles were not deleted
        /// when conversion crashed
        /// </summary>
        private void ClearLockFiles()
        {
            try
            {
                string todeleteFolder = fileSystemHelper.FileGetDirectoryName(lockFullName);
                if (!string.IsNullOrWhiteSpace(todeleteFolder))
                {
                    todeleteFolder = Path.Combine(todeleteFolder, "ToDelete");
                    if (!fileSystemHelper.DirectoryExists(todeleteFolder))
                    {
                        fileSystemHelper.CreateDirectory(todeleteFolder);
                    }

                    /*hide the folder so that if workstations would see that, they would not be confused*/
                    fileSystemHelper.SetHiddenAttributeToDirectory(todeleteFolder);

                    string todeleteFile = Path.GetRandomFileName() + ".tmplock";
                    fileSystemHelper.FileMove(lockFullName, Path.Combine(todeleteFolder, todeleteFile));

                    var allTmpLockFilesInFolder = fileSystemHelper.GetDirectoryFiles(todeleteFolder, "*.tmplock", SearchOption.TopDirectoryOnly);
                    foreach (string tmpLockFileName in allTmpLockFilesInFolder)
                    {
                        fileSystemHelper.DeleteFile(tmpLockFileName);
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Close the lock file itself  
        /// unlocking the networked resource for other systems/servers
        /// and then delete the lock file.
        /// This is essentially the same code in dispose
        /// so that its called can call DeleteLock without
        /// relying on a using or a dispose call later on.
        /// </summary>
        public void Unlock()
        {
            if (_lock != null && bIsOpen)
            {
                bIsOpen = false;
                _lock.Close();

                fileSystemHelper.DeleteFile(lockFullName);
            }
        }

        /// <summary>
        /// Allow this object to be used with a using block or better yet
        /// to make sure the _lock file actually gets deleted.
        /// </summary>
        public void Dispose()
        {
            if (_lock != null)
            {
                Unlock();
                _lock.Dispose();
            }
        }
        #endregion methods
    }
}
