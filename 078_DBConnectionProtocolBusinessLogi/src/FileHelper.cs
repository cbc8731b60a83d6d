/*
 * Thin wrappers over System.IO that turn exceptions into false results, so callers can check
 * outcomes without try blocks.
 */
using System;
using System.IO;
using DBConnectionProtocol.Interfaces;

namespace DBConnectionProtocol.BusinessLogic
{
    public class FileHelper : IFileHelper
    {
        /// <summary>
        /// File.Delete does not throw for a file that does not exist, so a missing file still
        /// returns true; a missing directory or a locked file returns false.
        /// </summary>
        public bool DeleteFile(string fileName)
        {
            bool result = false;

            try
            {
                File.Delete(fileName);

                result = true;
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// A move within the same directory acts as a rename; false when the source is missing or
        /// the target name already exists.
        /// </summary>
        public bool RenameFile(string originalName, string newName)
        {
            bool result = false;

            try
            {
                File.Move(originalName, newName);

                result = true;
            }
            catch
            {
            }

            return result;
        }

        public bool IsFileExist(string filePath)
        {
            return File.Exists(filePath);
        }

        /// <summary>
        /// For a missing file, FileInfo reports a placeholder time centuries in the past instead of
        /// throwing, so true is returned with that time; false only when building the FileInfo or
        /// reading the time throws, such as for an invalid path.
        /// </summary>
        public bool TryGetFileLastWriteDate(string filePath, out DateTime creationDateTime)
        {
            bool result = false;
            creationDateTime = DateTime.UtcNow;

            try
            {
                FileInfo fileInfo = new FileInfo(filePath);

                creationDateTime = fileInfo.LastWriteTimeUtc;

                result = true;
            }
            catch
            {
            }

            return result;
        }
    }
}
