using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Rallato.Updater.Interfaces;

namespace Rallato.Updater
{
    /// <summary>
    /// File system access for the updater. Every call reports failure through its result instead of
    /// throwing; a checksum is the file's MD5 as upper-case hex (a package's code).
    /// </summary>
    public class FileSystemHelper : IFileSystemHelper
    {
        public bool FileExists(string filePath) => File.Exists(filePath);

        public bool DirectoryExists(string dirPath) => Directory.Exists(dirPath);

        public bool ResetFileAtribute(string fileName)
        {
            return Try(() => File.SetAttributes(fileName, FileAttributes.Normal));
        }

        public string GetChecksum(string file)
        {
            try
            {
                using (var md5 = MD5.Create())
                using (var stream = File.OpenRead(file))
                {
                    return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", string.Empty);
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        public long GetFileLength(string file)
        {
            try { return new FileInfo(file).Length; } catch { return 0; }
        }

        public string FileReadAllText(string filePath)
        {
            try { return File.ReadAllText(filePath); } catch { return string.Empty; }
        }

        public bool WriteAllTextToFile(string filePath, string content) => Try(() => File.WriteAllText(filePath, content));

        public bool AppendAllTextToFile(string filePath, string content) => Try(() => File.AppendAllText(filePath, content));

        public bool DeleteFile(string filePath) => Try(() => { if (File.Exists(filePath)) File.Delete(filePath); });

        public bool DeleteDirectory(string dirPath, bool recursive) => Try(() => { if (Directory.Exists(dirPath)) Directory.Delete(dirPath, recursive); });

        public Stream FileOpenRead(string filePath)
        {
            try { return File.OpenRead(filePath); } catch { return null; }
        }

        public bool FileCopy(string sourceFilePath, string destinationFilePath, bool overwrite) => Try(() => File.Copy(sourceFilePath, destinationFilePath, overwrite));

        public bool FileCopy(string sourceFilePath, string destinationFilePath) => FileCopy(sourceFilePath, destinationFilePath, false);

        public bool FileMove(string sourceFileName, string destinationFileName) => Try(() => File.Move(sourceFileName, destinationFileName));

        public bool CreateDirectory(string directoryPath) => Try(() => Directory.CreateDirectory(directoryPath));

        public bool SetHiddenAttributeToFile(string filePath) => Try(() => File.SetAttributes(filePath, File.GetAttributes(filePath) | FileAttributes.Hidden));

        public bool SetHiddenAttributeToDirectory(string directoryPath)
        {
            return Try(() => { var info = new DirectoryInfo(directoryPath); info.Attributes |= FileAttributes.Hidden; });
        }

        public IEnumerable<string> GetDirectoryFiles(string directoryPath, string filter, SearchOption searchOption)
        {
            try { return Directory.GetFiles(directoryPath, filter, searchOption); } catch { return Enumerable.Empty<string>(); }
        }

        public bool SetCurrentDirectory(string directoryPath) => Try(() => Directory.SetCurrentDirectory(directoryPath));

        public string FileGetDirectoryName(string fileName)
        {
            try { return Path.GetDirectoryName(fileName); } catch { return string.Empty; }
        }

        /// <summary>
        /// A rooted path on a fixed drive of this machine (not a UNC path).
        /// </summary>
        public bool IsPathLocalDrive(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || IsUnc(path) || !Path.IsPathRooted(path))
            {
                return false;
            }
            var root = Path.GetPathRoot(path);
            return GetListOfLocalDrives().Any(d => string.Equals(d, root, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A UNC path naming this machine (by name, localhost or a loopback address).
        /// </summary>
        public bool IsPathLocalUNC(string path)
        {
            if (!IsUnc(path))
            {
                return false;
            }
            var host = path.TrimStart('\\', '/').Split('\\', '/')[0];
            return string.Equals(host, Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)
                || host == "127.0.0.1";
        }

        public bool IsPathLocal(string path) => IsPathLocalDrive(path) || IsPathLocalUNC(path);

        public List<string> GetListOfLocalDrives()
        {
            try
            {
                return DriveInfo.GetDrives().Where(d => d.DriveType == DriveType.Fixed).Select(d => d.RootDirectory.FullName).ToList();
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Writes a stream from the updater service to a file, replacing it.
        /// </summary>
        public bool SaveFileFromService(string localPath, Stream file)
        {
            if (file == null)
            {
                return false;
            }
            return Try(() =>
            {
                using (var output = File.Create(localPath))
                {
                    file.CopyTo(output);
                }
            });
        }

        public bool DirectoryCopy(string sourceDirectory, string targetDirectory)
        {
            return DirectoryCopy(new DirectoryInfo(sourceDirectory), new DirectoryInfo(targetDirectory));
        }

        public bool DirectoryCopy(DirectoryInfo source, DirectoryInfo target)
        {
            return Try(() => CopyAll(source, target));
        }

        /// <summary>
        /// The file version of an installed program, when the file is there.
        /// </summary>
        public bool FindInstalledVersion(string exePath, out string versionFound)
        {
            versionFound = string.Empty;
            try
            {
                if (!File.Exists(exePath))
                {
                    return false;
                }
                versionFound = FileVersionInfo.GetVersionInfo(exePath).FileVersion ?? string.Empty;
                return VersionIsValid(versionFound);
            }
            catch
            {
                return false;
            }
        }

        public bool VersionIsValid(string version)
        {
            return !string.IsNullOrWhiteSpace(version) && Version.TryParse(version, out _);
        }

        public bool FilesAreEqual(string fileOne, string fileTwo)
        {
            var one = GetChecksum(fileOne);
            return one.Length > 0 && GetFileLength(fileOne) == GetFileLength(fileTwo) && one == GetChecksum(fileTwo);
        }

        /// <summary>
        /// Opens the lock file exclusively; fails while another process holds it.
        /// </summary>
        public bool TryGetFileLock(string lockFullName, out FileStream lockFileStream)
        {
            try
            {
                lockFileStream = new FileStream(lockFullName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                return true;
            }
            catch
            {
                lockFileStream = null;
                return false;
            }
        }

        private static bool IsUnc(string path)
        {
            return !string.IsNullOrEmpty(path) && (path.StartsWith("\\\\") || path.StartsWith("//"));
        }

        private static void CopyAll(DirectoryInfo source, DirectoryInfo target)
        {
            Directory.CreateDirectory(target.FullName);
            foreach (var file in source.GetFiles())
            {
                file.CopyTo(Path.Combine(target.FullName, file.Name), true);
            }
            foreach (var dir in source.GetDirectories())
            {
                CopyAll(dir, target.CreateSubdirectory(dir.Name));
            }
        }

        private static bool Try(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
