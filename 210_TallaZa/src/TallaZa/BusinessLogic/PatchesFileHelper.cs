/*
 * Looks up a package's folder in a patches settings file that is stored encoded. GetPackageFolder
 * takes the installs-path lock file, then has DecodePatchesFile copy the patches file to a
 * randomly named file under the temp folder and write the decoded text into it. It then releases
 * the lock, reads the Location key of the package's section from that copy through an ini adapter,
 * and deletes the copy. An empty string is returned, and an error logged, when the file is
 * missing, the lock can't be taken or no Location is found.
 */
using IFileSystemHelper = Rallato.Updater.Interfaces.IFileSystemHelper;
using IObfuscationService = Rallato.Updater.Interfaces.IObfuscationService;

using TallaZa.Interfaces;

using System;
using System.IO;
using System.Linq;


namespace TallaZa.BusinessLogic
{
    public class PatchesFileHelper : IPatchesFileHelper
    {
        #region Fields
        /// <summary>
        /// The container is kept so that a lock and an ini adapter can be resolved on each call,
        /// with the arguments that call needs.
        /// </summary>
        private readonly IocContainer container;

        private readonly ILogger Logger;
        private readonly IFileSystemHelper FileSystemHelper;
        private readonly ISettingsProvider SettingsProvider;
        private readonly IObfuscationService ObfuscationService;
        #endregion Fields

        #region Constructors
        public PatchesFileHelper(IocContainer container)
        {
            this.container = container;

            Logger = container.ResolveLogger();
            FileSystemHelper = container.ResolveFileSystemHelper();
            SettingsProvider = container.ResolveSettingsProvider();
            ObfuscationService = container.ResolveObfuscationService();
        }
        #endregion Constructors

        #region Methods
        #region Internal
        public string GetPackageFolder(string patchesFilePath, string packageId)
        {
            string result = string.Empty;
            string decodedPatchesFilePath = string.Empty;
            if (FileSystemHelper.FileExists(patchesFilePath))
            {
                // An empty name gives the shared lock file named just "_lock" in the installs
                // path. The using block disposes it even if decoding throws; Dispose only unlocks
                // while the lock is still open, so the explicit Unlock below just releases it
                // sooner.
                using (IFileAccessLocker fileAccessLocker = container.ResolveFileAccessLocker(SettingsProvider.GetInstallsPath(), string.Empty))
                {
                    if (fileAccessLocker.TryLock())
                    {
                        /* first need to decode patches file */
                        decodedPatchesFilePath = DecodePatchesFile(patchesFilePath);
                        fileAccessLocker.Unlock();
                    }
                }
            }

            // The path stays empty when the lock was not obtained, so no ini read or delete
            // happens then.
            if (!string.IsNullOrWhiteSpace(decodedPatchesFilePath))
            {
                // The package id is used as the ini section name; a missing key yields the empty
                // default, which triggers the error log below.
                result = container.ResolveIniSettingsAdapter(decodedPatchesFilePath).GetIniStringOrDefault(packageId, "Location", string.Empty);

                FileSystemHelper.DeleteFile(decodedPatchesFilePath);
            }

            if (string.IsNullOrWhiteSpace(result))
            {
                Logger.WriteEntry("There was an issue reading patches file.", System.Diagnostics.EventLogEntryType.Error);
            }

            return result;
        }
        #endregion Internal

        #region Private
        /// <summary>
        /// Create decoded copy of patches file that is stored in a temp folder.
        /// Should be manualy removed by caller.
        /// </summary>
        private string DecodePatchesFile(string patchesfile)
        {
            string tempFolder = Path.Combine(Environment.GetEnvironmentVariable("temp"), "PMTS");

            /*these files are copied from different drive so
              they inherit read-only from that source.
              This could cause issue with fetching the HostName, therefore
              reseting that property to agreed default.
            */
            string decodedPatchesFile = Path.Combine(tempFolder, Path.GetRandomFileName());

            FileSystemHelper.ResetFileAtribute(patchesfile);

            try
            {
                // Each failing step throws into the catch below, which only logs. The temp path is
                // still returned, so the caller goes on to read and delete it.
                if (!FileSystemHelper.DirectoryExists(tempFolder) && !FileSystemHelper.CreateDirectory(tempFolder))
                {
                    throw new Exception("Failed to create " + tempFolder);
                }

                if (FileSystemHelper.FileExists(decodedPatchesFile) && !FileSystemHelper.DeleteFile(decodedPatchesFile))
                {
                    throw new Exception("Failed to delete existing temp patches file " + decodedPatchesFile);
                }

                if (!FileSystemHelper.FileCopy(patchesfile, decodedPatchesFile, true))
                {
                    throw new Exception("Failed to create temp patches file " + decodedPatchesFile);
                }

                string patchesFileContentEncoded = FileSystemHelper.FileReadAllText(decodedPatchesFile);

                // The temp copy is overwritten in place with the decoded text, so the source
                // patches file is not rewritten.
                string patchesFileContentDecoded = ObfuscationService.DeObfuscate(patchesFileContentEncoded);

                FileSystemHelper.WriteAllTextToFile(decodedPatchesFile, patchesFileContentDecoded);

            }
            catch (Exception ex)
            {
                Logger.WriteEntry("There was an issue decoding patches file!\r\n" + ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }

            return decodedPatchesFile;
        }
        #endregion Private
        #endregion Methods
    }
}
