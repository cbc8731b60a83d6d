using System;
using System.Collections.Generic;

namespace Rallato.Common
{
    /// <summary>
    /// Provides user services on directories manipulation and file access.
    /// Purpose is to avoid direct file access, easier test coverage, hide from user unnecesary details and make
    /// class standalone, without other deps/libs that complicates(e.g. persister and stored file state on DB).
    /// </summary>
    public interface IDirectoryService
    {
        /// <summary>
        /// Checks given path (either directory or file).
        /// </summary>
        /// <param name="path">Dir path.</param>
        /// <returns></returns>
        bool Exists(string path);

        /// <summary>
        /// Enumerates file with pattern applied.
        /// </summary>
        /// <param name="path">Dir path.</param>
        /// <param name="searchPattern">Pattern to search.</param>
        /// <returns></returns>
        IEnumerable<string> EnumerateFiles(string path, string searchPattern);

        /// <summary>
        /// Returns last modified time for a file.
        /// </summary>
        /// <param name="filePath">Path to the file.</param>
        /// <returns></returns>
        DateTime GetLastModifiedTime(string filePath);
    }
}
