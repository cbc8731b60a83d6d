using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Rallato.Updater.MiscClasses;
using Rallato.Updater.Interfaces;
using System.Text.RegularExpressions;

namespace Rallato.Updater
{
    public class PatchesFileHelper : IPatchesFileHelper
    {
        private readonly IFileSystemHelper FileSystemHelper;
        private readonly IIniSettingsAdapter IniSettingsAdapter;
        private readonly IMessageService MessageService;
        private readonly IIocContainer container;
        private readonly ISettingsProvider SettingsProvider;
        private readonly IProductSpecificSettings ProductSettings;
        private readonly IProcessHelper ProcessHelper;
        private readonly IObfuscationService ObfuscationService;
        /// <summary>
        /// Support number placed in every lock-failure prompt; it stays null until
        /// SetSupportPhoneNumber receives a non-blank value, and string.Format then prints nothing
        /// in its place.
        /// </summary>
        private string PhoneNumber;
        /// <summary>
        /// Static, so one lock object is shared by every instance, even though it guards only this
        /// instance's PhoneNumber.
        /// </summary>
        private static readonly Object _lockObject = new object();
        
        /// <summary>
        /// Resolves all collaborators once from the container; the container itself is kept because
        /// a fresh IPatchesFileLocker is resolved for each locked operation.
        /// </summary>
        public PatchesFileHelper(IIocContainer container)
        {
            this.container = container;
            FileSystemHelper = container.ResolveFileSystemHelper();
            IniSettingsAdapter = container.ResolveDefaultIniSettingsAdapter();
            MessageService = container.ResolveMessageService();
            SettingsProvider = container.ResolveSettingsProvider();
            ProductSettings = container.ResolveProductSpecificSettings();
            ProcessHelper = container.ResolveProcessHelper();
            ObfuscationService = container.ResolveObfuscationService();
        }

        /// <summary>
        /// Hidden backup of the common patches file in the install folder, written by
        /// MakePatchesFileBackupCopy and copied back by RestorePatchesFileBackup when validation of
        /// the common file fails.
        /// </summary>
        private string CommonPatchesBackupFile => Path.Combine(SettingsProvider.InstallPath, "RALLATOServer.bin");

        #region file methods
        /// <summary>
        /// read services web service temp result file, no need for encrypt/decrypt management.
        /// no need to lock gets called in a logic step that checks for concurrency
        /// </summary>
        public List<ServiceUpdateItems> ReadServerUpdatesFile(string serverUpdatesFilePath)
        {
            // Returns an empty list when the file is missing. The file is read as plain INI, each
            // section name becomes the package code, and every key missing from a section yields
            // an empty string.
            var ServerList = new List<ServiceUpdateItems>();
            var tempfilename = serverUpdatesFilePath;
            if (FileSystemHelper.FileExists(tempfilename))
            {
                FileSystemHelper.ResetFileAtribute(tempfilename);

                var sections = IniSettingsAdapter.GetIniSectionNames(tempfilename).ToArray();
                foreach (var sectionname in sections)
                {
                    var PKGCODE = sectionname;
                    string OFF = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "Off", string.Empty, tempfilename);
                    string Selected = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "Selected", string.Empty, tempfilename);
                    string MaxVersion = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "MaxVersion", string.Empty, tempfilename);
                    string MinPMVersion = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "RequiredPMVersion", string.Empty, tempfilename);
                    // Key names differ from the local files: URL here versus DownloadURL there,
                    // LearnMore versus LearnMoreURL; UserFriendlyDescription lands in the
                    // Installlocation argument and UINeeded in Required.
                    string Location = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "URL", string.Empty, tempfilename);
                    string Installlocation = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "UserFriendlyDescription", string.Empty, tempfilename);
                    string Required = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "UINeeded", string.Empty, tempfilename);
                    string InstallOrder = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "InstallOrder", string.Empty, tempfilename);
                    string PatchNoteURL = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "PatchNoteURL", string.Empty, tempfilename);
                    string LearnMore = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "LearnMore", string.Empty, tempfilename);
                    string PatchSize = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "PatchSize", string.Empty, tempfilename);
                    string RestartPatcher = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "RestartPatcher", string.Empty, tempfilename);
                    string ServerReq = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "ServerReq", string.Empty, tempfilename);
                    string severity = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "Severity", string.Empty, tempfilename);
                    string nonCSP = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "NonCspAvailable", string.Empty, tempfilename);
                    string procCodeUpdate = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "ProcCodeUpdate", string.Empty, tempfilename);
                    string autoInstall = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "AutoInstall", string.Empty, tempfilename);
                    string snapshotRequired = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "SnapshotRequired", string.Empty, tempfilename);
                    string installType = IniSettingsAdapter.GetIniStringOrDefault(sectionname, "InstallType", "Major", tempfilename); // override for older attributes to 'Major'
                    try
                    {
                        // A section whose values the ServiceUpdateItems constructor rejects is
                        // reported and skipped; the remaining sections are still read.
                        ServerList.Add(new ServiceUpdateItems(PKGCODE, OFF, Selected, MaxVersion, MinPMVersion, Location, Installlocation, Required, InstallOrder, PatchNoteURL, LearnMore, PatchSize, RestartPatcher, ServerReq, nonCSP, procCodeUpdate, autoInstall, severity, snapshotRequired, installType));
                    }
                    catch
                    {
                        MessageService.ShowError("There was a problem reading information from the web service temporary file.");
                    }
                }
            }
            return ServerList;
        }

        
        public List<LocalUpdateItem> ReadCommonPatchesFile(string commonPatchesFilePath)
        {
            // Empty list when the file does not exist; no lock is taken in that case.
            List<LocalUpdateItem> result = new List<LocalUpdateItem>();

            if (FileSystemHelper.FileExists(commonPatchesFilePath))
            {
                // The locker is keyed on InstallPath, the folder GetLockFilePath returns for
                // srvr.cfg, so reads and writes of the common file contend for the same lock.
                using (IPatchesFileLocker patchesFileLocker = container.ResolvePatchesFileLocker(SettingsProvider.InstallPath))
                {
                    bool keepRetrying;

                    // The loop ends only after a successful TryLock; declining the prompt calls
                    // KillCurrentProcess, and answering Retry repeats the attempt.
                    do
                    {
                        if (patchesFileLocker.TryLock())
                        {
                            result = ProcessReadCommonPatchesFile(commonPatchesFilePath);
                            patchesFileLocker.Unlock();
                            keepRetrying = false;
                        }
                        else
                        {
                            string message = string.Format("The application was unable to gain access to a required file to complete the requested operation. Call {0} Support at {1} for assistance or Retry the operation.\n\n\n", ProductSettings.PMName, PhoneNumber);
                            if (!MessageService.AskRetryCritical(message + "[ Error: CommonPatchesFile ReadPatchesFile ]"))
                            {
                                ProcessHelper.KillCurrentProcess();
                            }
                            keepRetrying = true;
                        }
                    } while (keepRetrying);
                }
            }
            return result;
        }
        

        private List<LocalUpdateItem> ProcessReadCommonPatchesFile(string commonPatchesFilePath)
        {
            List<LocalUpdateItem> result = new List<LocalUpdateItem>();
            var tempfilename = string.Empty;

            // DecodePatchesFile returns an empty string when the file already reads as plain INI,
            // so such a common file yields an empty list here.
            tempfilename = this.DecodePatchesFile(commonPatchesFilePath, "srvr.cfg");
            if (!string.IsNullOrWhiteSpace(tempfilename))
            {
                string[] sections = this.IniSettingsAdapter.GetIniSectionNames(tempfilename).ToArray();

                // Flags are true only for the exact string T; F, lowercase t, a blank value or a
                // missing key all give false.
                foreach (string sectionname in sections)
                {
                    string pkgCode = sectionname;
                    string maxVer = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "MaxVersion", string.Empty, tempfilename);
                    string minVer = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "RequiredPMVersion", string.Empty, tempfilename);
                    string installFolder = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "Location", string.Empty, tempfilename);
                    string displayName = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "UserFriendlyDescription", string.Empty, tempfilename);
                    string installOrder = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "InstallOrder", string.Empty, tempfilename);
                    string downloadURL = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "DownloadURL", string.Empty, tempfilename);
                    string patchNoteURL = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "PatchNoteURL", string.Empty, tempfilename);
                    string learnMoreURL = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "LearnMoreURL", string.Empty, tempfilename);
                    string patchSize = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "PatchSize", string.Empty, tempfilename);
                    bool restartPatcher = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "RestartPatcher", string.Empty, tempfilename) == "T";
                    string severity = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "Severity", string.Empty, tempfilename);
                    bool isDownloaded = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "Downloaded", string.Empty, tempfilename) == "T";
                    bool isInstalled = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "Installed", string.Empty, tempfilename) == "T";
                    bool isServerReq = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "ServerReq", string.Empty, tempfilename) == "T";
                    bool nonCSPAvailable = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "NonCspAvailable", string.Empty, tempfilename) == "T";
                    bool procCodeUpdate = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "ProcCodeUpdate", string.Empty, tempfilename) == "T";
                    bool autoInstall = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "AutoInstall", string.Empty, tempfilename) == "T";
                    string snapshotRequired = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "SnapshotRequired", string.Empty, tempfilename);
                    string installType = this.IniSettingsAdapter.GetIniStringOrDefault(sectionname, "InstallType", "Major", tempfilename); // override for older attributes to 'Major'

                    try
                    {
                        // When the constructor fails for one section, that package is reported and
                        // left out; later sections still load.
                        result.Add(new LocalUpdateItem(pkgCode, maxVer, minVer, installFolder, displayName, installOrder, downloadURL, patchNoteURL, learnMoreURL, patchSize, restartPatcher, severity, isDownloaded, isInstalled, isServerReq, nonCSPAvailable, procCodeUpdate, autoInstall, snapshotRequired, installType));
                    }
                    catch
                    {
                        this.MessageService.ShowError($"There was a problem reading or organizing information from {commonPatchesFilePath}.");
                    }
                }

                this.FileSystemHelper.DeleteFile(tempfilename);
            }

            return result;
        }

        public string GetPackageFolder(string patchesFilePath, string packageId)
        {
            // Every call re-reads and decodes the whole common file under its lock. The first
            // section whose name equals packageId in an ordinal, case-sensitive comparison wins;
            // no match gives an empty string.
            var currentEntry = this.ReadCommonPatchesFile(patchesFilePath).FirstOrDefault(x => x.PKGCODE == packageId);

            return currentEntry?.InstallFolder ?? string.Empty;
        }

        public LocalUpdateItem GetPackageInfo(string patchesFilePath, string packageId)
        {
            // Same lookup as GetPackageFolder, but returns the whole item, or null when no section
            // name equals packageId.
            var currentEntry = this.ReadCommonPatchesFile(patchesFilePath).FirstOrDefault(x => x.PKGCODE == packageId);

            return currentEntry;
        }


        public List<string> GetLocallyInstalledUpdates(List<LocalUpdateItem> updatesList, string wkstnPatchesFilePath)
        {
            var installedUpdates = new List<string>();
            // Only the folder is handed to the locker: the Logs folder under EXEPath, which is
            // also where workstation writes and workstation validation take their lock.
            var outputfile = Path.Combine(this.SettingsProvider.EXEPath, "Logs");

            using (IPatchesFileLocker patchesFileLocker = container.ResolvePatchesFileLocker(outputfile))
            {
                bool keepRetrying;

                do
                {
                    if (patchesFileLocker.TryLock())
                    {
                        installedUpdates = ProcessGetLocallyInstalledUpdates(updatesList, wkstnPatchesFilePath);

                        patchesFileLocker.Unlock();
                        keepRetrying = false;
                    }
                    else
                    {
                        string message = string.Format("The application was unable to gain access to a required file to complete the requested operation. Call {0} Support at {1} for assistance or Retry the operation.\n\n\n", ProductSettings.PMName, PhoneNumber);
                        if (!MessageService.AskRetryCritical(message + "[ Error: WkstnPatchesFile, Determine If Already Installed ]"))
                        {
                            ProcessHelper.KillCurrentProcess();
                        }
                        keepRetrying = true;
                    }
                } while (keepRetrying);
            }


            return installedUpdates;
        }

        private List<string> ProcessGetLocallyInstalledUpdates(List<LocalUpdateItem> updatesList, string wkstnPatchesFilePath)
        {
            var installedUpdates = new List<string>();
            var tempfilename = string.Empty;

            tempfilename = this.DecodePatchesFile(wkstnPatchesFilePath, "wkstn.cfg");
            // An already-decoded workstation file makes DecodePatchesFile return empty, and then
            // no update is reported as installed.
            if (!string.IsNullOrWhiteSpace(tempfilename))
            {
                // Only packages in updatesList are checked, so workstation sections absent from
                // the list are ignored. The result follows the list's order, and a code listed
                // twice appears twice when installed.
                foreach (var update in updatesList)
                {
                    // Installed must be exactly T; a package with no section in the workstation
                    // file counts as not installed.
                    if (this.IniSettingsAdapter.GetIniStringOrDefault(update.PKGCODE, "Installed", string.Empty, tempfilename) == "T")
                    {
                        installedUpdates.Add(update.PKGCODE);
                    }
                }

                this.FileSystemHelper.DeleteFile(tempfilename);
            }


            return installedUpdates;
        }

        public void WriteServerUpdatesFileSection(LocalUpdateItem lui, string commonPatchesFilePath, bool makeBackup)
        {
            // srvr.cfg maps to InstallPath, the same lock folder that ReadCommonPatchesFile uses.
            string lockFilePath = this.GetLockFilePath("srvr.cfg");

            using (var patchesFileLocker = this.container.ResolvePatchesFileLocker(lockFilePath))
            {
                var keepRetrying = false;

                do
                {
                    if (patchesFileLocker.TryLock())
                    {
                        // Decode, edit and encode all run while the lock is held. When decoding
                        // returns empty, for instance because the file already reads as plain INI,
                        // nothing is written and no backup is taken.
                        var tempFileName = this.DecodePatchesFile(commonPatchesFilePath, "srvr.cfg");
                        if (!string.IsNullOrWhiteSpace(tempFileName))
                        {
                            this.WriteLocalUpdatesSection(lui, tempFileName);
                            this.EncodePatchesFile(tempFileName, commonPatchesFilePath);
                            if (makeBackup)
                            {
                                MakePatchesFileBackupCopy(commonPatchesFilePath);
                            }
                        }

                        patchesFileLocker.Unlock();
                        keepRetrying = false;
                    }
                    else
                    {
                        string message = string.Format("The application was unable to gain access to a required file to complete the requested operation. Call {0} Support at {1} for assistance or Retry the operation.\n\n\n", ProductSettings.PMName, PhoneNumber);
                        if (!MessageService.AskRetryCritical(message + "[ Error: CommonPatchesFile Write Error ]"))
                        {
                            this.ProcessHelper.KillCurrentProcess();
                        }
                        keepRetrying = true;
                    }
                } while (keepRetrying);
            }
        }

        public void WriteWorkstationUpdatesFileSection(LocalUpdateItem lui, string wkstnPatchesFilePath)
        {
            string lockFilePath = this.GetLockFilePath("wkstn.cfg");

            using (var patchesFileLocker = this.container.ResolvePatchesFileLocker(lockFilePath))
            {
                var keepRetrying = false;

                do
                {
                    if (patchesFileLocker.TryLock())
                    {
                        // Same decode, edit and encode cycle as the server write, but against
                        // wkstn.cfg under the Logs lock folder and without a backup copy.
                        string tempPatchesFile = this.DecodePatchesFile(wkstnPatchesFilePath, "wkstn.cfg");

                        if (!string.IsNullOrWhiteSpace(tempPatchesFile))
                        {
                            this.WriteLocalUpdatesSection(lui, tempPatchesFile);
                            this.EncodePatchesFile(tempPatchesFile, wkstnPatchesFilePath);
                        }

                        patchesFileLocker.Unlock();
                        keepRetrying = false;
                    }
                    else
                    {
                        string message = string.Format("The application was unable to gain access to a required file to complete the requested operation. Call {0} Support at {1} for assistance or Retry the operation.\n\n\n", ProductSettings.PMName, PhoneNumber);
                        if (!MessageService.AskRetryCritical(message + "[ Error: WkstnPatchesFile Write Error ]"))
                        {
                            this.ProcessHelper.KillCurrentProcess();
                        }
                        keepRetrying = true;
                    }
                } while (keepRetrying);
            }
        }

        /// <summary>
        /// Writes every field into the section named by PKGCODE, using the key names
        /// ProcessReadCommonPatchesFile reads; booleans become T or F so that the reader's exact T
        /// test round-trips. Ignored is always set to 0, a key that no reader here parses.
        /// </summary>
        private void WriteLocalUpdatesSection(LocalUpdateItem lui, string tempFileName)
        {
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "MaxVersion", lui.MAXVER, tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "RequiredPMVersion", lui.REQPMVER, tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "Location", lui.InstallFolder, tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "UserFriendlyDescription", lui.DisplayName, tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "InstallOrder", lui.InstallOrder.ToString(), tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "DownloadURL", lui.DL_URL, tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "PatchNoteURL", lui.NOTEURL, tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "LearnMoreURL", lui.LEARNMOREURL, tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "PatchSize", lui.PatchSize, tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "RestartPatcher", lui.RestartPatcher ? "T" : "F", tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "Severity", lui.Severity, tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "Downloaded", lui.Downloaded ? "T" : "F", tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "Installed", lui.Installed ? "T" : "F", tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "ServerReq", lui.ServerReq ? "T" : "F", tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "NonCspAvailable", lui.NonCspAvailable ? "T" : "F", tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "AutoInstall", lui.AutoInstall ? "T" : "F", tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "ProcCodeUpdate", lui.ProcCodeUpdate ? "T" : "F", tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "SnapshotRequired", lui.SnapshotRequired, tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "InstallType", lui.InstallType, tempFileName);
            this.IniSettingsAdapter.WriteIniString(lui.PKGCODE, "Ignored", "0", tempFileName);
        }

        /// <summary>
        /// Two identical, bracket-free files of at least 8 characters are accepted without taking a
        /// lock; otherwise IsFileValid locks and runs PerformValidation on
        /// patchesFileToValidatePath.
        /// </summary>
        public bool ValidatePatchesFile(string patchesFileToValidatePath, string commonPatchesFilePath, string wkstnPatchesFilePath)
        {
            var isFileValid = IsFileValidShortCircuit(commonPatchesFilePath, wkstnPatchesFilePath);

            if (!isFileValid)
            {
                isFileValid = IsFileValid(patchesFileToValidatePath, commonPatchesFilePath, isFileValid);
            }

            return isFileValid;
        }

        private bool IsFileValid(string patchesFileToValidatePath, string commonPatchesFilePath, bool isFileValid)
        {
            // Only an exact string match with commonPatchesFilePath selects server handling; any
            // other path gets the workstation lock folder, error tag and blank-file flag.
            var isServerFile = patchesFileToValidatePath == commonPatchesFilePath;
            var lockFilePath = isServerFile ? SettingsProvider.InstallPath : SettingsProvider.EXEPath + "\\Logs";
            using (var patchesFileLocker = container.ResolvePatchesFileLocker(lockFilePath))
            {
                var keepRetrying = false;
                do
                {
                    if (patchesFileLocker.TryLock())
                    {
                        this.PerformValidation(patchesFileToValidatePath, commonPatchesFilePath, isServerFile);
                        patchesFileLocker.Unlock();
                        keepRetrying = false;
                        // The result becomes true once the lock is obtained and PerformValidation
                        // has run, whatever that validation found.
                        isFileValid = true;
                    }
                    else
                    {
                        var preAmble = string.Format("The application was unable to gain access to a required file to complete the requested operation. Call {0} Support at {1} for assistance or Retry the operation.\n\n\n", ProductSettings.PMName, PhoneNumber);
                        var postAmble = isServerFile ? "[ Error: CommonPatchesFile Validate ]" : "[ Error: WkstnPatchesFile Validate ]";
                        var message = preAmble + postAmble;
                        if (!MessageService.AskRetryCritical(message))
                        {
                            // Declining here leaves the loop without killing the process and
                            // returns the incoming isFileValid, which ValidatePatchesFile always
                            // passes as false.
                            break;
                        }
                        keepRetrying = true;
                    }
                } while (keepRetrying);
            }

            return isFileValid;
        }

        private void PerformValidation(string patchesFileToValidatePath, string commonPatchesFilePath, bool isServerFile)
        {
            // Stripping non-ASCII characters may rewrite the file; the file counts as valid when
            // it still exists and is longer than 6 bytes.
            var isFileContentValid = this.ValidateAndFixPatchesFileContent(patchesFileToValidatePath);

            // Only the server file has a backup, and a backup of 6 bytes or fewer is treated as
            // unusable, the same size rule ValidateAndFixPatchesFileContent applies.
            var shouldBackupFileBeSearched = isServerFile && this.FileSystemHelper.FileExists(this.CommonPatchesBackupFile) && this.FileSystemHelper.GetFileLength(this.CommonPatchesBackupFile) > 6;
            if (!isFileContentValid && shouldBackupFileBeSearched)
            {
                this.RestorePatchesFileBackup(commonPatchesFilePath);
                // The check runs again on the restored file, since patchesFileToValidatePath
                // equals commonPatchesFilePath whenever isServerFile is true.
                isFileContentValid = this.ValidateAndFixPatchesFileContent(patchesFileToValidatePath);
            }

            if (isFileContentValid)
            {
                var iniFormattedFilename = isServerFile ? "srvr.cfg" : "wkstn.cfg";
                // A valid file loses any placeholder Test section left by an earlier failed
                // validation.
                this.RemoveTestSectionFromPatchesFile(patchesFileToValidatePath, iniFormattedFilename);
            }
            else
            {
                // An invalid file gets a placeholder Test section; only the flag for the affected
                // file is set to true, and the other flag keeps its value.
                this.CreatePatchesFileTestSection(patchesFileToValidatePath);
                this.SettingsProvider.BlankCommonPatchesCreated = isServerFile ? true : this.SettingsProvider.BlankCommonPatchesCreated;
                this.SettingsProvider.BlankWkstnPatchesCreated = isServerFile ? this.SettingsProvider.BlankWkstnPatchesCreated : true;
            }
        }

        private bool IsFileValidShortCircuit(string commonPatchesFilePath, string wkstnPatchesFilePath)
        {
            bool result = false;

            if (this.FileSystemHelper.FileExists(commonPatchesFilePath) && this.FileSystemHelper.FileExists(wkstnPatchesFilePath))
            {
                var commonPatchesFile = this.FileSystemHelper.FileReadAllText(commonPatchesFilePath);
                var wkstnPatchesFile = this.FileSystemHelper.FileReadAllText(wkstnPatchesFilePath);

                if (commonPatchesFile == wkstnPatchesFile && commonPatchesFile.Length >= 8 && !commonPatchesFile.Contains("["))
                {
                    result = true;
                }
            }

            return result;
        }

        private string DecodePatchesFile(string patchesfile, string tempfilename)
        {
            string tempFolder = Path.Combine(Environment.GetEnvironmentVariable("temp"), "PMTS");
            // Each call makes a new randomly named copy, e.g. an 8.3 random name followed by
            // srvr.cfg, so separate decodes do not share a temp file.
            var tempPatchesFile = Path.Combine(tempFolder, Path.GetRandomFileName() + tempfilename);

            this.FileSystemHelper.ResetFileAtribute(patchesfile);

            // A file that already parses as INI with RequiredPMVersion in its first section is not
            // decoded; the empty return tells every caller to skip its work.
            if (!this.PatchesFileIsDecoded(patchesfile))
            {
                // On any failure below, the message is logged and the generated path is still
                // returned.
                try
                {
                    if (!this.FileSystemHelper.DirectoryExists(tempFolder) && !this.FileSystemHelper.CreateDirectory(tempFolder))
                    {
                        throw new Exception("Failed to create " + tempFolder);
                    }

                    if (this.FileSystemHelper.FileExists(tempPatchesFile) && !this.FileSystemHelper.DeleteFile(tempPatchesFile))
                    {
                        throw new Exception("Failed to delete " + tempPatchesFile);
                    }

                    if (!this.FileSystemHelper.FileCopy(patchesfile, tempPatchesFile, true))
                    {
                        throw new Exception("Failed to create temp patches file " + tempPatchesFile);
                    }

                    var obfuscatedTempPatchesFile = this.FileSystemHelper.FileReadAllText(tempPatchesFile);
                    var deObfuscatedPatchesFile = this.ObfuscationService.DeObfuscate(obfuscatedTempPatchesFile);
                    this.FileSystemHelper.WriteAllTextToFile(tempPatchesFile, deObfuscatedPatchesFile);
                }
                catch (Exception ex)
                {
                    this.MessageService.LogMessage("There was an issue decoding a temporary update file!\r\n" + ex.Message);
                }
            }
            else
            {
                tempPatchesFile = string.Empty;
            }

            return tempPatchesFile;
        }

        private void EncodePatchesFile(string tempPatchesFile, string outfilename)
        {
            try
            {
                if (this.PatchesFileIsDecoded(tempPatchesFile))
                {
                    var deObfuscatedPatchesFile = this.FileSystemHelper.FileReadAllText(tempPatchesFile);
                    var obfuscatedTempPatchesFile = this.ObfuscationService.Obfuscate(deObfuscatedPatchesFile);

                    if (!this.FileSystemHelper.WriteAllTextToFile(tempPatchesFile, obfuscatedTempPatchesFile))
                    {
                        throw new Exception("Failed to create temp patches file " + tempPatchesFile);
                    }
                }

                if (tempPatchesFile != outfilename)
                {
                    if (!this.FileSystemHelper.FileCopy(tempPatchesFile, outfilename, true))
                    {
                        throw new Exception("Failed to copy " + tempPatchesFile + " to " + outfilename);
                    }

                    this.FileSystemHelper.DeleteFile(tempPatchesFile);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so callers carry on after a failed encode.
                this.MessageService.LogMessage(ex.Message);
            }
        }

        private bool PatchesFileIsDecoded(string patchesfile)
        {
            bool result = false;

            if (this.FileSystemHelper.FileExists(patchesfile))
            {
                var sections = this.IniSettingsAdapter.GetIniSectionNames(patchesfile).ToArray();

                // The test rests on the first section: any value of RequiredPMVersion, even an
                // empty one, counts, while a missing key returns the none default. A missing file
                // or a file with no sections gives false.
                if (sections.Length > 0 && this.IniSettingsAdapter.GetIniStringOrDefault(sections[0], "RequiredPMVersion", "none", patchesfile) != "none")
                {
                    result = true;
                }
            }

            return result;
        }

        private string GetLockFilePath(string tempfilename)
        {
            string lockFilePath;

            // Only the exact name srvr.cfg selects InstallPath; every other name, wkstn.cfg
            // included, uses EXEPath plus Logs.
            if (tempfilename == "srvr.cfg")
            {
                lockFilePath = this.SettingsProvider.InstallPath;
            }
            else
            {
                lockFilePath = this.SettingsProvider.EXEPath + "\\Logs";
            }

            return lockFilePath;
        }

        private void MakePatchesFileBackupCopy(string commonPatchesFilePath)
        {
            if (this.FileSystemHelper.FileExists(this.CommonPatchesBackupFile))
            {
                // Attributes on an existing backup are reset before the overwriting copy, and the
                // backup is hidden again afterwards.
                this.FileSystemHelper.ResetFileAtribute(this.CommonPatchesBackupFile);
            }

            this.FileSystemHelper.FileCopy(commonPatchesFilePath, this.CommonPatchesBackupFile, true);
            this.FileSystemHelper.SetHiddenAttributeToFile(this.CommonPatchesBackupFile);
        }

        private void RestorePatchesFileBackup(string commonPatchesFilePath)
        {
            if (this.FileSystemHelper.FileExists(this.CommonPatchesBackupFile))
            {
                this.FileSystemHelper.ResetFileAtribute(this.CommonPatchesBackupFile);
            }

            // Overwrites the common file with the backup, resets the restored file's attributes
            // and hides the backup again. PerformValidation calls this only after finding a backup
            // longer than 6 bytes.
            this.FileSystemHelper.FileCopy(this.CommonPatchesBackupFile, commonPatchesFilePath, true);
            this.FileSystemHelper.ResetFileAtribute(commonPatchesFilePath);
            this.FileSystemHelper.SetHiddenAttributeToFile(this.CommonPatchesBackupFile);
        }

        private void RemoveTestSectionFromPatchesFile(string patchesFilePath, string tempFileName)
        {
            var tempPatchesFile = this.DecodePatchesFile(patchesFilePath, tempFileName);

            if (!string.IsNullOrWhiteSpace(tempPatchesFile))
            {
                var sections = this.IniSettingsAdapter.GetIniSectionNames(tempPatchesFile).ToArray();
                // A file with a single section is left alone, so a Test section that is the only
                // entry remains until real packages are written.
                if (sections.Length > 1)
                {
                    bool foundTestSection = false;
                    foreach (var section in sections)
                    {
                        if (section == "Test")
                        {
                            // WriteIniString is called with a null key and value for the Test
                            // section; foundTestSection then has the edited copy encoded back over
                            // the original, while a copy with no Test section is just deleted.
                            this.IniSettingsAdapter.WriteIniString("Test", null, null, tempPatchesFile);
                            foundTestSection = true;
                        }
                    }

                    if (foundTestSection)
                    {
                        this.EncodePatchesFile(tempPatchesFile, patchesFilePath);
                    }
                    else
                    {
                        this.FileSystemHelper.DeleteFile(tempPatchesFile);
                    }
                }
            }
        }

        private void CreatePatchesFileTestSection(string patchesFilePath)
        {
            this.IniSettingsAdapter.WriteIniString("Test", "RequiredPMVersion", "1.1.1", patchesFilePath);
            this.IniSettingsAdapter.WriteIniString("Test", "InstallOrder", "0", patchesFilePath);
            this.EncodePatchesFile(patchesFilePath, patchesFilePath);
        }

        private bool ValidateAndFixPatchesFileContent(string patchesFilePath)
        {
            try
            {
                var fileContent = this.FileSystemHelper.FileReadAllText(patchesFilePath);
                // Removes every character outside U+0000 to U+007F, so only ASCII is kept.
                // A 3-second timeout bounds the regex.
                var validatedContent = Regex.Replace(fileContent, @"[^\u0000-\u007F]", string.Empty, RegexOptions.None, TimeSpan.FromSeconds(3));
                // The file is rewritten only when non-ASCII characters were actually removed.
                if (validatedContent != fileContent)
                {
                    this.FileSystemHelper.WriteAllTextToFile(patchesFilePath, validatedContent);
                }
            }
            catch (Exception)
            {
                // Read or regex failures, the timeout included, are only written to the console;
                // the size check below still decides the result.
                Console.WriteLine(
                    "ValidateSettings() either can't ReadAllText from " + patchesFilePath + "\n OR\n can't filter bad characters from the file.");
            }

            // Valid means the file exists and holds more than 6 bytes after filtering; e.g. a
            // 5-byte file fails and sends PerformValidation down the backup-restore or
            // Test-section path.
            return (this.FileSystemHelper.FileExists(patchesFilePath) && this.FileSystemHelper.GetFileLength(patchesFilePath) > 6);
        }
        #endregion

        #region Abstracted methods

        public void SetSupportPhoneNumber(string phoneNumber)
        {
            // lock to prevent race condition if multiple threads call this method
            lock (_lockObject)
            {
                // Blank or whitespace numbers are ignored, so any earlier number stays in use.
                if (!string.IsNullOrWhiteSpace(phoneNumber))
                {
                    PhoneNumber = phoneNumber;
                }
            }
        }
        #endregion
    }
}
