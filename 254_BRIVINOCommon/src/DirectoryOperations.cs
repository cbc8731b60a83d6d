/*
 * Recursively copies a directory tree, returning true only when the source exists and every file
 * and subfolder copy completes without an exception.
 */
using System;
using System.IO;

namespace BRIVINO.Common
{
    public static class DirectoryOperations
    {
        /// <summary>
        /// Files at each level are copied before its subfolders are walked. A failure deep in the
        /// tree leaves everything already copied in place, because nothing is rolled back.
        /// </summary>
        public static bool CopyDirectory(string sourcePath, string destinationPath, bool overwrite)
        {
            DirectoryInfo src = new DirectoryInfo(sourcePath);
            DirectoryInfo dest = new DirectoryInfo(destinationPath);

            if (src.Exists)
            {
                try
                {
                    // Ensure destination directory exists
                    if (!dest.Exists)
                        dest.Create();

                    // Copy each file into destination directory
                    FileInfo[] srcFiles = src.GetFiles();
                    foreach (FileInfo file in srcFiles)
                    {
                        // With overwrite false, an existing destination file is skipped rather
                        // than treated as an error, so a rerun fills in only what is absent.
                        if (overwrite)
                            file.CopyTo(Path.Combine(dest.FullName, file.Name), true);
                        else
                            if (!File.Exists(Path.Combine(dest.FullName, file.Name)))
                                file.CopyTo(Path.Combine(dest.FullName, file.Name), false);
                    }

                    // Copy each subdirectory using recursion.
                    DirectoryInfo[] srcDirs = src.GetDirectories();
                    foreach (DirectoryInfo subdir in srcDirs)
                    {
                        // A failed subfolder makes this call return false.
                        if (!CopyDirectory(subdir.FullName, Path.Combine(dest.FullName, subdir.Name), overwrite))
                            return false;
                    }

                    return true;
                }
                catch
                {
                    // Any exception at this level, such as denied access or a locked file, becomes
                    // false here and, through the recursion, for every caller above.
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
