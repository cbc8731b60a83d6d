using System;
using System.Collections.Generic;
using System.IO;

namespace Rallato.Common
{
    /// <summary>
    /// IDirectoryService over the local file system.
    /// </summary>
    public class DirectoryService : IDirectoryService
    {
        public bool Exists(string path)
        {
            return Directory.Exists(path) || File.Exists(path);
        }

        public IEnumerable<string> EnumerateFiles(string path, string searchPattern)
        {
            return Directory.EnumerateFiles(path, searchPattern);
        }

        public DateTime GetLastModifiedTime(string filePath)
        {
            return File.GetLastWriteTime(filePath);
        }
    }
}
