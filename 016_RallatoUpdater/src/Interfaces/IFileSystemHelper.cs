/*
 * Wraps file and directory work behind an interface: existence checks, reading, writing, copying,
 * moving, deleting, attributes, checksums, local-path tests, version lookup and file locks. Most
 * operations return a bool success flag.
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

        /// <summary>
        /// The overload without overwrite leaves that choice to the implementation.
        /// </summary>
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
        /// Writes the given stream to the local path.
        /// </summary>
        bool SaveFileFromService(string localPath, Stream file);

        bool DirectoryCopy(string sourceDirectory, string targetDirectory);

        bool DirectoryCopy(DirectoryInfo source, DirectoryInfo target);

        /// <summary>
        /// Returns success and passes the found version through the out value.
        /// </summary>
        bool FindInstalledVersion(string exePath, out string versionFound);

        bool VersionIsValid(string version);

        bool FilesAreEqual(string fileOne, string fileTwo);

        /// <summary>
        /// On success the out stream holds the lock, so the caller owns it and must keep it open
        /// while the lock is needed, then dispose it to release.
        /// </summary>
        bool TryGetFileLock(string lockFullName, out FileStream lockFileStream);

	    bool SetHiddenAttributeToDirectory(string directoryPath);
	}
}
