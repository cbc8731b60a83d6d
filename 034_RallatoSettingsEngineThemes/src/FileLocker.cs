using System;
using System.IO;

namespace Rallato.SettingsEngine.Themes
{
	/// <summary>
	/// Guards a settings file by holding a companion ".locked" file open with no sharing, so other
	/// workstations cannot open it while this instance holds the lock. Locks nest through a count
	/// and the handle is held only while the count is above zero.
	/// </summary>
	public class FileLocker : IDisposable
    {
        string _fileName;
        string _lockedFileName;
        int _lockCount;
        FileStream _lockedFile = null;
        int _suspendCount;

        public FileLocker(string fileName)
        {
            _fileName = fileName;
            _lockedFileName = fileName + ".locked";
        }

        /// <summary>
        /// Returns false when the lock file cannot be opened, for example when another process
        /// holds it. Only the first nested call opens the file; later calls just raise the count.
        /// </summary>
        public bool Lock()
        {
            _lockCount++;

            if (_lockCount == 1)
            {
                //we are acquiring the lock

                try
                {
                    //this should through exception if there is a problem locking the file
                    _lockedFile = File.Open(_lockedFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                }
                catch (Exception ex)
                {
                    // Undo the increment so a failed first attempt leaves the count at zero and
                    // the next Lock tries again.
                    _lockCount--;
                    Console.WriteLine("Error locking file: " + ex.Message);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Closes the lock file only when the count drops to zero. Extra calls at zero change
        /// nothing, so unbalanced unlocks are tolerated.
        /// </summary>
        public void Unlock()
        {
            if (_lockCount > 0)
                _lockCount--;

            if (_lockCount <= 0)
            {
                //locking all done
                if (_lockCount == 0)
                {
                    if (_lockedFile != null)
                    {
                        _lockedFile.Close();
                        _lockedFile.Dispose();
                        _lockedFile = null;
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Reacquires the lock and, if that succeeds, restores the nesting depth saved by SuspendLock. Lock bumps the
        /// count to 1, so the count is overwritten with the saved depth. For example, a depth of 3
        /// before suspending gives 3 again.
        /// </summary>
        public void ResumeLock()
        {
            if (_suspendCount != 0)
            {
                //time to kick it back into action
                //restore the previous lock count only if the lock was reacquired, then reset the suspend count
                if (Lock())
                    _lockCount = _suspendCount;
            }

            _suspendCount = 0;
        }

        /// <summary>
        /// Releases the lock file entirely while keeping the nesting depth in _suspendCount, so
        /// this instance can write the guarded file. Suspensions do not nest, and a second call
        /// before ResumeLock throws.
        /// </summary>
        public void SuspendLock()
        {
            if (_suspendCount != 0)
            {
                throw new Exception("Suspension of locks may occur only once");
            }

            _suspendCount = _lockCount;

            if (_suspendCount != 0)
            {
                //suspend locks for the time being so we can write to the file
                _lockCount = 1;	//set lock count to one so unlock does something
                Unlock();
            }
        }

        public bool IsLocked
        {
            get
            {
                return _lockCount != 0;
            }
        }

        /// <summary>
        /// True when this instance holds the lock, or when probing the lock file fails, which also
        /// covers any other open failure. The probe briefly takes the lock and releases it at once.
        /// </summary>
        public bool IsLockedAnywhere
        {
            get
            {
                //see if anyone else has it locked
                bool ret = IsLocked;

                if (!ret)
                {
                    FileStream lockedFile = null;

                    try
                    {
                        //this should through exception if there is a problem locking the file
                        lockedFile = File.Open(_lockedFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                        ret = false;
                    }
                    catch
                    {
                        //exception on Open
                        ret = true;
                    }

                    //file got locked so unlock it
                    if (lockedFile != null)
                    {
                        lockedFile.Close();
                        lockedFile.Dispose();
                    }
                }

                return ret;
            }
        }


        /// <summary>
        /// Writes the guarded file with the lock released for the duration of the write, then
        /// restores it. Returns false on any write error. ResumeLock runs on both paths, so the
        /// nesting depth survives a failure.
        /// </summary>
        public bool WriteAllText(string entireTextContents)
        {
            bool ret = false;

            try
            {
                if (entireTextContents.Length >= 0)  //allow this in case they want to clear the text
                {
                    SuspendLock();  //this is nested inside saves so its not perfect

                    File.WriteAllText(_fileName, entireTextContents);
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error writing locked file:" + ex.Message);
            }

            ResumeLock();
            return ret;
        }

        /// <summary>
        /// Drops every nested lock at once and removes the lock file. A delete failure is only
        /// logged.
        /// </summary>
        public void Dispose()
        {
            _lockCount = 0;
            Unlock();

            try
            {
                if (File.Exists(_lockedFileName))
                    File.Delete(_lockedFileName);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error unable to delete lock file : " + ex.Message);
            }
        }
    }
}
