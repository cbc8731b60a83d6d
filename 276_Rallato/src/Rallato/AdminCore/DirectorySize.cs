/*
 * Walks a folder tree, adding each file's length to a running total and raising ProgressUpdate
 * after every file and once more when the walk ends.
 */
using System;
using System.IO;

namespace Rallato.AdminCore
{
    public class DirectorySize
    {
        private readonly string m_Path;
        public delegate void DirSizeProgressEventHandler(object sender, long CurrentDirSize);
        public event DirSizeProgressEventHandler ProgressUpdate;
        /// <summary>
        /// Shared by all recursive DirSize calls; GetSize does not reset it, so a second call on
        /// the same instance starts from the previous total.
        /// </summary>
        private long curSize = 0;

        public DirectorySize(string path)
        {
            m_Path = path;
        }
        /// <summary>Calculates the size of the folder</summary>
        public long GetSize()
        {
            DirectoryInfo di = new DirectoryInfo(m_Path);
            long retLong = DirSize(di);
            OnProgressUpdate(curSize);
            return retLong;
        }

        long DirSize(DirectoryInfo d)
        {
            // A read failure is logged and stops only this folder's remaining files and
            // subfolders, while the parent call goes on with its siblings.
            try
            {
                // Add file sizes.
                FileInfo[] fis = d.GetFiles();
                foreach (FileInfo fi in fis)
                {
                    curSize += fi.Length;
                    OnProgressUpdate(curSize);
                }
                // Add subdirectory sizes.
                DirectoryInfo[] dis = d.GetDirectories();

                foreach (DirectoryInfo di in dis)
                {
                    // Its return value is unused because each call adds straight into curSize.
                    DirSize(di);
                }
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("Exception in DirSize: " + ex.Message);
            }
            return curSize;
        }


        protected virtual void OnProgressUpdate(long CurrentSize)
        {
            if (ProgressUpdate != null)
                ProgressUpdate(this, CurrentSize);
        }
    }
}
