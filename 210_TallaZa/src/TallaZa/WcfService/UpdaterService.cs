/*
 * Serves remote workstations over WCF. It streams update packages, the patches file, and the
 * settings and data files held under the common folder, accepts uploaded log files, and reads or
 * writes auto-update schedule values in the registry. A package request looks up the package's
 * sub-folder in the server patches file. When the package file is missing, it is built on demand
 * by zipping that sub-folder, and a per-file status marker is set before the build and removed
 * afterwards. The schedule writers check a new time against the task and backup start times under
 * one process-wide lock before saving it, and when auto-install is on they also rewrite the
 * scheduler's last run date. Failures reach the caller as FaultException<UpdaterServiceFault> with
 * a short message.
 */
using TallaZa.Interfaces;
using IFileSystemHelper = Rallato.Updater.Interfaces.IFileSystemHelper;
using IZipArchiver = Rallato.Updater.Interfaces.IZipArchiver;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace TallaZa.WcfService
{
    public class UpdaterService : IUpdaterService
    {
        /// <summary>
        /// Static, so every UpdaterService instance in the process shares it. Both schedule setters
        /// hold it around their read, validate and write steps, so two calls cannot interleave
        /// between reading the task and backup times and saving the new update time.
        /// </summary>
        private static readonly object _lockObject = new object();

        private readonly IIocContainer iocContainer;
        private readonly string serverPatchesFilePath;
        private readonly string commonPath;
        private readonly string installsPath;

        private readonly IPatchesFileHelper PatchesFileHelper;
        private readonly IFileSystemHelper FileSystemHelper;
        private readonly IRegistryHelper registryHelper;
        private readonly IPackageFilesHelper PackageFilesHelper;
        private readonly ILogger Logger;

        /// <summary>
        /// Resolves every helper once and derives the fixed paths. With a common path of C:\Data,
        /// the installs folder is C:\Data\Installs and the patches file is
        /// C:\Data\Installs\Patches.enc.
        /// </summary>
        public UpdaterService(IIocContainer iocContainer)
        {
            this.iocContainer = iocContainer;
            Logger = iocContainer.ResolveLogger();
            PatchesFileHelper = iocContainer.ResolvePatchesFileHelper();
            FileSystemHelper = iocContainer.ResolveFileSystemHelper();
            PackageFilesHelper = iocContainer.ResolvePackageFilesHelper();
            registryHelper = iocContainer.ResolveRegistryHelper();
            commonPath = iocContainer.ResolveSettingsProvider().GetCommonPath();
            installsPath = Path.Combine(commonPath, "Installs");
            serverPatchesFilePath = Path.Combine(installsPath, "Patches.enc");
        }

        /// <summary>
        /// Returns a read stream over installs\&lt;sub-folder from the patches file&gt;\&lt;package
        /// id&gt;, building that file first if it is not on disk yet.
        /// </summary>
        public Stream GetUpdatePackage(string updatePackageId)
        {
            Stream result = null;
            try
            {
                Logger.WriteEntry($"Package '{updatePackageId}' requested from workstation '{GetCallerIPAddress()}'", EventLogEntryType.Information);
                string packageSubfolder = PatchesFileHelper.GetPackageFolder(serverPatchesFilePath, updatePackageId);
                if (string.IsNullOrWhiteSpace(packageSubfolder))
                {
                    throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Unable to get package sub-folder."));
                }
                string packageFilePath = Path.Combine(installsPath, packageSubfolder, updatePackageId);
                bool isPackageFileExist = FileSystemHelper.FileExists(packageFilePath);
                if (!isPackageFileExist)
                {
                    Logger.WriteEntry($"Package '{updatePackageId}' does not exist on the server yet. Creating the package started.", EventLogEntryType.Information);
                    // PreparePackage zips the whole sub-folder into the package path. It returns
                    // false when the build failed or when a status marker for this path already
                    // existed, and in that case result stays null.
                    isPackageFileExist = PreparePackage(Path.Combine(installsPath, packageSubfolder), packageFilePath);
                    if (isPackageFileExist)
                    {
                        Logger.WriteEntry($"Package '{updatePackageId}' created successfully.", EventLogEntryType.Information);
                    }
                    else
                    {
                        Logger.WriteEntry($"Error occured: Package '{updatePackageId}' was not created.", EventLogEntryType.Information);
                    }
                }
                if (isPackageFileExist)
                {
                    result = FileSystemHelper.FileOpenRead(packageFilePath);
                }
            }
            catch
            {
                // Every exception from the try block, including the sub-folder fault raised inside
                // it, is replaced here by this generic fault.
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Internal server error occurred."));
            }
            // Reached when the package could not be built or the helper returned no stream. On
            // success the stream is not disposed here; it stays open for the response.
            if (result == null)
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Package file is not available at this moment."));
            }
            Logger.WriteEntry($"Package '{updatePackageId}' is ready for sending to workstation as FileStream. Start sending...", EventLogEntryType.Information);
            return result;
        }

        /// <summary>
        /// Reads the client address from the remote endpoint property of the current WCF message.
        /// Outside an operation context it returns "unknown".
        /// </summary>
        private string GetCallerIPAddress()
        {
            string result = "unknown";
            OperationContext context = OperationContext.Current;
            if (context != null)
            {
                result = (context.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty).Address;
            }
            return result;
        }

        /// <summary>
        /// Answers whether the client's checksum matches the server copy. Unlike GetUpdatePackage,
        /// it never builds a missing package and faults instead.
        /// </summary>
        public bool IsValidPackage(string updatePackageId, string checkSum)
        {
            bool result;
            string subfolder = PatchesFileHelper.GetPackageFolder(serverPatchesFilePath, updatePackageId);
            string packageFilePath = Path.Combine(installsPath, subfolder, updatePackageId);
            if (FileSystemHelper.FileExists(packageFilePath))
            {
                string checkSumOnServer = FileSystemHelper.GetChecksum(packageFilePath);
                if (string.IsNullOrWhiteSpace(checkSumOnServer))
                {
                    throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Unable to calculate server file checksum."));
                }
                // The comparison ignores case, so a client checksum "AB12" matches "ab12" computed
                // here.
                result = string.Compare(checkSumOnServer, checkSum, StringComparison.InvariantCultureIgnoreCase) == 0;
            }
            else
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Package file does not exist on the server."));
            }
            return result;
        }

        /// <summary>
        /// Streams a temporary copy of the patches file rather than the file itself. The copy is
        /// taken only while the installs-folder lock is held.
        /// </summary>
        public Stream GetServerPatchesFile()
        {
            var sourceFilePath = Path.Combine(installsPath, "Patches.enc");
            // GetRandomFileName yields a bare name with no folder, so the copy lands in the
            // process's current directory.
            var tempFile = Path.GetRandomFileName();

            if (FileSystemHelper.FileExists(sourceFilePath))
            {
                // If the lock cannot be taken, the call faults instead of waiting. Unlock is
                // called explicitly before the locker is disposed.
                using (IFileAccessLocker locker = iocContainer.ResolveFileAccessLocker(installsPath, string.Empty))
                {
                    if (locker.TryLock())
                    {
                        FileSystemHelper.FileCopy(sourceFilePath, tempFile, true);
                        locker.Unlock();
                    }
                    else
                    {
                        throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Unable to get server patches file."));
                    }
                }
            }
            else
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Can't find server patches file."));
            }

            var result = FileSystemHelper.FileOpenRead(tempFile);
            // Deletion waits until WCF raises OperationCompleted for this call, so the copy still
            // exists while the returned stream is read. The handler is registered before the null
            // check, so the copy is removed even when the fault below is thrown.
            OperationContext.Current.OperationCompleted += (sender, args) =>
            {
                if (!string.IsNullOrWhiteSpace(tempFile))
                    FileSystemHelper.DeleteFile(tempFile);
            };

            if (result == null)
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Patches file is not available at this moment."));
            }
            return result;
        }

        /// <summary>
        /// Builds the package file at filePath from the contents of packageSubfolder. It returns
        /// true only when both the copy and the move succeed, and the build runs only when no
        /// status marker existed for filePath and setting one now succeeded.
        /// </summary>
        private bool PreparePackage(string packageSubfolder, string filePath)
        {
            bool result = false;
            try
            {
                if (!PackageFilesHelper.TryGetPackageFileStatus(filePath, out DateTime pkgTask) && PackageFilesHelper.SetPackageFileStatus(filePath, DateTime.Now))
                {
                    if (!FileSystemHelper.DirectoryExists(packageSubfolder))
                    {
                        FileSystemHelper.CreateDirectory(packageSubfolder);
                    }
                    using (IZipArchiver zipArchiver = iocContainer.ResolveZipArchiver())
                    {
                        // The archive is written under a random name, copied beside the target
                        // under that same name, and then moved to the package name. The package
                        // name therefore receives the file only after the copy has finished.
                        var tempZip = Path.GetRandomFileName();
                        if (zipArchiver.ZipDirectoryContent(packageSubfolder, tempZip))
                        {
                            string fileCopy = Path.Combine(new FileInfo(filePath).DirectoryName, Path.GetFileName(tempZip));
                            result = FileSystemHelper.FileCopy(tempZip, fileCopy, true);
                            // The &= keeps a copy failure even when the move succeeds. On any
                            // failure the partly built package is deleted, so the next request
                            // finds it missing and tries to build it again.
                            result &= FileSystemHelper.FileMove(fileCopy, filePath);

                            FileSystemHelper.DeleteFile(tempZip);
                            FileSystemHelper.DeleteFile(fileCopy);
                            if (!result) FileSystemHelper.DeleteFile(filePath);
                            // The marker is cleared whether the move worked or not, which lets a
                            // later request start a new build.
                            PackageFilesHelper.TryRemovePackageFileStatus(filePath);//After Success Move or Failure
                        }
                    }
                }
                else if (DateTime.Now.Subtract(pkgTask) > TimeSpan.FromMinutes(10))
                {
                    // A marker older than 10 minutes is removed, but this call still returns
                    // false; only a later request can then start a fresh build. Example: with a
                    // marker set at 09:00, a request at 09:11 removes it.
                    PackageFilesHelper.TryRemovePackageFileStatus(filePath);
                }
            }
            catch
            {
                // Any exception also clears the marker, so a build that threw does not block later
                // attempts.
                result = false;
                PackageFilesHelper.TryRemovePackageFileStatus(filePath);
            }
            return result;
        }

        /// <summary>
        /// Streams AutoDLSettings.ini from the installs folder. The throw expression in the
        /// conditional faults when the file is missing, and a null stream from the helper faults
        /// separately.
        /// </summary>
        public Stream GetAutoDlSettingFile()
        {
            string filePath = Path.Combine(installsPath, "AutoDLSettings.ini");

            Stream result = FileSystemHelper.FileExists(filePath)
                            ? FileSystemHelper.FileOpenRead(filePath)
                            : throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Can't find AutoDLSettings file."));

            if (result == null)
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("AutoDLSettings file is not available at this moment."));
            }
            return result;
        }

        /// <summary>
        /// Follows the same pattern as GetAutoDlSettingFile, but the file lives in the PelneroSQL
        /// sub-folder of the common path rather than in the installs folder.
        /// </summary>
        public Stream GetRallatoDataFile()
        {
            string filePath = Path.Combine(commonPath, "PelneroSQL", "RallatoData.inf");

            Stream result = FileSystemHelper.FileExists(filePath)
                            ? FileSystemHelper.FileOpenRead(filePath)
                            : throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Can't find RallatoData file."));

            if (result == null)
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("RallatoData file is not available at this moment."));
            }
            return result;
        }

        /// <summary>
        /// Saves the uploaded stream as &lt;workstation name&gt;_UpdaterService.log in the Logs
        /// export folder. Every failure, including the two explicit faults, reaches the client as
        /// the same message.
        /// </summary>
        public void UploadLogFile(UploadLogFileMessage message)
        {
            string wsName = message.wsName;
            Stream LogFileStm = message.LogFile;

            try
            {
                string logsFolder = Path.GetFullPath(Path.Combine(commonPath, "Doc", "Exports", "Logs"));
                string filePath = Path.GetFullPath(Path.Combine(logsFolder, wsName + @"_UpdaterService.log"));
                // GetFullPath normalizes both paths, so a workstation name with separators or ..
                // segments moves the file out of Logs and is rejected; trailing separators are
                // trimmed from the folder, and case is ignored. Example: wsName "..\x" resolves to
                // Exports\x_UpdaterService.log, whose directory is Exports, not Logs.
                if (!string.Equals(Path.GetDirectoryName(filePath), logsFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
                {
                    throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Can't upload log file."));
                }
                if (!FileSystemHelper.SaveFileFromService(filePath, LogFileStm))
                {
                    throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Can't upload log file."));
                }
            }
            catch
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Can't upload log file."));
            }
        }


        /// <summary>
        /// Reads three registry times as minutes past midnight. A value that is blank or "OFF" in
        /// any letter case gives a default for the task and update times, while the backup time is
        /// then left at its initial value.
        /// </summary>
        [Obsolete("This function has been deprecated but is still provided for backward compatibility")]
        public ScheduledSettings GetScheduledSettings()
        {
            var result = new ScheduledSettings();
            try
            {
                var scheduledTimeValidator = iocContainer.ResolveScheduledUpdatesTimeValidator();

                string taskScheduleTime = registryHelper.GetProductRegistryValue("General", "TaskStartTime");
                if (!string.IsNullOrWhiteSpace(taskScheduleTime) && taskScheduleTime.ToUpperInvariant() != "OFF")
                {
                    result.TaskScheduleTime = scheduledTimeValidator.ConvertMinutesPastMidnightStringToInt(taskScheduleTime);
                }
                else
                {
                    result.TaskScheduleTime = scheduledTimeValidator.GetDefaultTaskScheduleTime();//default Auto Updates time
                }

                string backupScheduledTime = registryHelper.GetProductRegistryValue("General", "BackupStartTime");
                if (!string.IsNullOrWhiteSpace(backupScheduledTime) && backupScheduledTime.ToUpperInvariant() != "OFF")
                {
                    result.BackupTime = scheduledTimeValidator.ConvertMinutesPastMidnightStringToInt(backupScheduledTime);
                }

                string scheduledUpdatesTime = registryHelper.GetProductRegistryValue("Install", "ScheduledUpdatesTime");
                if (!string.IsNullOrWhiteSpace(scheduledUpdatesTime) && scheduledUpdatesTime.ToUpperInvariant() != "OFF")
                {
                    result.ScheduledUpdatesTime = scheduledTimeValidator.ConvertMinutesPastMidnightStringToInt(scheduledUpdatesTime);
                }
                else
                {
                    result.ScheduledUpdatesTime = scheduledTimeValidator.GetDefaultUpdateScheduleTime();//default Updates time
                }
            }
            catch
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Unable to get Schedule settings."));
            }
            return result;
        }

        /// <summary>
        /// Validates the new update time against the current task and backup start times and saves
        /// it. An overlap faults with "time-overlap", while a failed registry write only returns
        /// false.
        /// </summary>
        [Obsolete("This function has been deprecated but is still provided for backward compatibility")]
        public bool SetScheduledUpdatesTime(string scheduledUpdatesTime)
        {
            var scheduledTimeValidator = iocContainer.ResolveScheduledUpdatesTimeValidator();
            var settingsProvider = iocContainer.ResolveSettingsProvider();
            var timeSlotsAreValid = false;
            bool success;
            try
            {
                lock (_lockObject)
                {
                    string taskScheduleTime = registryHelper.GetProductRegistryValue("General", "TaskStartTime");
                    string backupScheduledTime = registryHelper.GetProductRegistryValue("General", "BackupStartTime");

                    success = scheduledTimeValidator.ScheduledTimeIsValid(scheduledUpdatesTime, taskScheduleTime, backupScheduledTime);
                    if (success)
                    {
                        timeSlotsAreValid = true;
                        success = registryHelper.SetProductRegistryValue("Install", "ScheduledUpdatesTime", scheduledUpdatesTime);
                        // Only when auto-install is on is the scheduler paused, given a new last
                        // run date, and resumed.
                        if (settingsProvider.IsAutoInstallUpdatesEnabled())
                        {
                            IServiceTaskScheduler taskScheduler = iocContainer.ResolveAutoCheckForUpdatesScheduler();
                            taskScheduler.PauseScheduler();
                            // A string that is not an integer leaves the value 0, so the date
                            // written is today. Example: at 08:00 (480 minutes) with a new time of
                            // 600, 480 < 600 and yesterday's date is written; at 11:00 (660),
                            // today's date is written.
                            int.TryParse(scheduledUpdatesTime, out int newInstallScheduledUpdatesTime);
                            DateTime lastScheduleDate = DateTime.Now;
                            if (DateTime.Now.TimeOfDay.TotalMinutes < newInstallScheduledUpdatesTime)
                            {
                                lastScheduleDate = lastScheduleDate.AddDays(-1);
                            }
                            taskScheduler.WriteLastScheduleRunDate(lastScheduleDate);
                            taskScheduler.ResumeScheduler();
                        }
                    }
                }
            }
            catch
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Unable to set Schedule for auto updates."));
            }
            // This check sits after the try, so the catch above does not replace its fault.
            // timeSlotsAreValid is set only once validation passes, which separates an overlap
            // from a failed save.
            if (!timeSlotsAreValid)
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Unable to set Schedule for auto updates: time-overlap."));
            }
            return success;
        }

        /// <summary>
        /// Runs the same validation as the setters without writing anything. It does not take
        /// _lockObject, so the stored times can change before a later set call.
        /// </summary>
        public bool IsScheduledUpdatesTimeValid(string scheduledUpdatesTime)
        {
            try
            {
                var scheduledTimeValidator = iocContainer.ResolveScheduledUpdatesTimeValidator();

                string taskScheduleTime = registryHelper.GetProductRegistryValue("General", "TaskStartTime");
                string backupScheduledTime = registryHelper.GetProductRegistryValue("General", "BackupStartTime");

                return scheduledTimeValidator.ScheduledTimeIsValid(scheduledUpdatesTime, taskScheduleTime, backupScheduledTime);
            }
            catch
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Unable to validate Schedule for auto updates."));
            }
        }

        public bool IsAutoDownloadCriticalEnabled()
        {
            // The initial true is never returned: either the setting is read or the fault is
            // thrown. Critical downloads follow the same auto-install switch that the schedule
            // setters check.
            bool autoDownload = true;
            try
            {
                autoDownload = iocContainer.ResolveSettingsProvider().IsAutoInstallUpdatesEnabled();
            }
            catch
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Unable to get AutoDownloadCritical settings."));
            }

            return autoDownload;
        }

        public bool IsAutoDownloadMinorEnabled()
        {
            bool autoDownload = true;
            try
            {
                autoDownload = iocContainer.ResolveAutoUpdateSettingsHelper().IsMinorUpdatesEnabled();
            }
            catch
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Unable to get AutoDownloadMinor settings."));
            }

            return autoDownload;
        }

        public bool IsAutoDownloadMajorEnabled()
        {
            bool autoDownload = true;
            try
            {
                autoDownload = iocContainer.ResolveAutoUpdateSettingsHelper().IsMajorUpdatesEnabled();
            }
            catch
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Unable to get AutoDownloadMajor settings."));
            }

            return autoDownload;
        }

        /// <summary>
        /// Returns the helper's result, so false means the helper reported failure; an exception
        /// becomes a fault rather than false.
        /// </summary>
        public bool SetAutoDownloadMinorEnabled(bool isEnabled)
        {
            bool isSet = false;
            try
            {
                isSet = iocContainer.ResolveAutoUpdateSettingsHelper().SetMinorUpdatesEnabled(isEnabled);
            }
            catch
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Unable to set AutoDownloadMinor settings."));
            }

            return isSet;
        }

        public bool SetAutoDownloadMajorEnabled(bool isEnabled)
        {
            bool isSet = false;
            try
            {
                isSet = iocContainer.ResolveAutoUpdateSettingsHelper().SetMajorUpdatesEnabled(isEnabled);
            }
            catch
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Unable to set AutoDownloadMajor settings."));
            }

            return isSet;
        }

        /// <summary>
        /// Works like SetScheduledUpdatesTime, but takes the time as a TimeSpan and also stores the
        /// days mask.
        /// </summary>
        public bool ScheduleAutoInstall(TimeSpan timeOfDay, DaysOfTheWeek days)
        {
            var scheduledTimeValidator = iocContainer.ResolveScheduledUpdatesTimeValidator();
            var settingsProvider = iocContainer.ResolveSettingsProvider();
            var timeSlotsAreValid = false;
            bool success;
            try
            {
                lock (_lockObject)
                {
                    string taskScheduleTime = registryHelper.GetProductRegistryValue("General", "TaskStartTime");
                    string backupScheduledTime = registryHelper.GetProductRegistryValue("General", "BackupStartTime");

                    // TotalMinutes is a double, so 02:30 becomes "150" and 02:30:30 becomes
                    // "150.5". The invariant culture keeps the dot as the separator.
                    var timeInMinutes = timeOfDay.TotalMinutes.ToString(CultureInfo.InvariantCulture);
                    success = scheduledTimeValidator.ScheduledTimeIsValid(timeInMinutes, taskScheduleTime, backupScheduledTime);
                    if (success)
                    {
                        timeSlotsAreValid = true;
                        success = registryHelper.SetProductRegistryValue("Install", "ScheduledUpdatesTime", timeInMinutes);
                        var daysMask = days.GetDaysMask();
                        // The mask is stored as its short value in decimal text, which
                        // GetCurrentAutoInstallSchedule parses back the same way. True requires
                        // both registry writes to succeed.
                        success &= registryHelper.SetProductRegistryValue("Install", "ScheduledUpdatesDays", ((short)daysMask).ToString(CultureInfo.InvariantCulture));
                        if (settingsProvider.IsAutoInstallUpdatesEnabled())
                        {
                            IServiceTaskScheduler taskScheduler = iocContainer.ResolveAutoCheckForUpdatesScheduler();
                            taskScheduler.PauseScheduler();
                            DateTime lastScheduleDate = DateTime.Now;
                            if (DateTime.Now.TimeOfDay.TotalMinutes < timeOfDay.TotalMinutes)
                            {
                                lastScheduleDate = lastScheduleDate.AddDays(-1);
                            }
                            taskScheduler.WriteLastScheduleRunDate(lastScheduleDate);
                            taskScheduler.ResumeScheduler();
                        }
                    }
                }
            }
            catch
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Unable to set Schedule for auto updates."));
            }
            if (!timeSlotsAreValid)
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Unable to set Schedule for auto updates: time-overlap."));
            }
            return success;
        }

        /// <summary>
        /// Rebuilds the schedule from registry values. Days starts as an empty DaysOfTheWeek so
        /// that SetDays below has an object to fill.
        /// </summary>
        public AutoInstallTaskSchedule GetCurrentAutoInstallSchedule()
        {
            var result = new AutoInstallTaskSchedule
            {
                Days = new DaysOfTheWeek()
            };
            try
            {
                var scheduledTimeValidator = iocContainer.ResolveScheduledUpdatesTimeValidator();

                var taskScheduleTime = registryHelper.GetProductRegistryValue("General", "TaskStartTime");
                if (!string.IsNullOrWhiteSpace(taskScheduleTime) && taskScheduleTime.ToUpperInvariant() != "OFF")
                {
                    result.TaskScheduleTime = scheduledTimeValidator.ConvertMinutesPastMidnightStringToInt(taskScheduleTime);
                }
                else
                {
                    result.TaskScheduleTime = scheduledTimeValidator.GetDefaultTaskScheduleTime();//default Auto Updates time
                }

                var backupScheduledTime = registryHelper.GetProductRegistryValue("General", "BackupStartTime");
                if (!string.IsNullOrWhiteSpace(backupScheduledTime) && backupScheduledTime.ToUpperInvariant() != "OFF")
                {
                    result.BackupTime = scheduledTimeValidator.ConvertMinutesPastMidnightStringToInt(backupScheduledTime);
                }

                var scheduledUpdatesTime = registryHelper.GetProductRegistryValue("Install", "ScheduledUpdatesTime");
                if (!string.IsNullOrWhiteSpace(scheduledUpdatesTime) && scheduledUpdatesTime.ToUpperInvariant() != "OFF")
                {
                    // Stored minutes become a TimeSpan, so "150" gives 02:30.
                    result.TimeOfDay = TimeSpan.FromMinutes(scheduledTimeValidator.ConvertMinutesPastMidnightStringToInt(scheduledUpdatesTime));
                }
                else
                {
                    result.TimeOfDay = TimeSpan.FromMinutes(scheduledTimeValidator.GetDefaultUpdateScheduleTime());//default Updates time
                }

                var days = registryHelper.GetProductRegistryValue("Install", "ScheduledUpdatesDays");
                // No stored days means every day. A value that is not an integer makes int.Parse
                // throw, which ends in the generic fault below.
                if (!string.IsNullOrWhiteSpace(days))
                {
                    result.Days.SetDays((DaysOfTheWeekMask)(short)int.Parse(days));
                }
                else
                {
                    result.Days.SetDays(DaysOfTheWeekMask.AllDays);
                }
            }
            catch
            {
                throw new FaultException<UpdaterServiceFault>(new UpdaterServiceFault("Unable to get Schedule settings."));
            }
            return result;
        }

        /// <summary>
        /// Always returns true; any reply tells the caller that the service is reachable.
        /// </summary>
        public bool IsServiceRunning()
        {
            return true;
        }

    }
}
