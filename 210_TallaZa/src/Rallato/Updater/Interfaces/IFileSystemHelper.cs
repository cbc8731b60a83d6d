/*
 * Wraps file, directory and path operations behind one interface. Most members report success as a
 * bool. Those that produce data return it directly: a checksum, a length, text, a read stream,
 * file listings or a list of local drives. FindInstalledVersion and TryGetFileLock hand their
 * result back through an out parameter instead, alongside the bool.
 */
using System.Collections.Generic;
using System.IO;

namespace Rallato.Updater.Interfaces
{
    public interface IFileSystemHelper
    {
        bool FileExists(string filePath);
        bool DirectoryExists(string dirPath);
        bool ResetFileAtribute(string fileName);
        string GetChecksum(string file);
        long GetFileLength(string file);
        string FileReadAllText(string filePath);
        bool WriteAllTextToFile(string filePath, string content);
        bool AppendAllTextToFile(string filePath, string content);
        bool DeleteFile(string filePath);
        bool DeleteDirectory(string dirPath, bool recursive);
        Stream FileOpenRead(string filePath);
        bool FileCopy(string sourceFilePath, string destinationFilePath, bool overwrite);
        bool FileCopy(string sourceFilePath, string destinationFilePath);
        bool FileMove(string sourceFileName, string destinationFileName);
        bool CreateDirectory(string directoryPath);
        bool SetHiddenAttributeToFile(string filePath);
        IEnumerable<string> GetDirectoryFiles(string directoryPath, string filter, SearchOption searchOption);
        bool SetCurrentDirectory(string directoryPath);
        string FileGetDirectoryName(string fileName);
        bool IsPathLocalDrive(string path);
        bool IsPathLocalUNC(string path);
        bool IsPathLocal(string path);
        List<string> GetListOfLocalDrives();
        /// <summary>
        /// Takes the content as a Stream, which matches the Stream results of IUpdaterService, and
        /// saves it under localPath.
        /// </summary>
        bool SaveFileFromService(string localPath, Stream file);
        bool DirectoryCopy(string sourceDirectory, string targetDirectory);
        bool DirectoryCopy(DirectoryInfo source, DirectoryInfo target);
        bool FindInstalledVersion(string exePath, out string versionFound);
        bool VersionIsValid(string version);
        bool FilesAreEqual(string fileOne, string fileTwo);
        /// <summary>
        /// The lock comes back as an open FileStream through the out parameter, so the caller holds
        /// that stream afterwards and is the one to dispose it.
        /// </summary>
        bool TryGetFileLock(string lockFullName, out FileStream lockFileStream);
        bool SetHiddenAttributeToDirectory(string directoryPath);
    }
}
