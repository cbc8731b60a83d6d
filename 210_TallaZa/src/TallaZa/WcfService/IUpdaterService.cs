/*
 * Defines the WCF contract of the updater service. It streams update packages and server files,
 * checks packages by checksum, accepts log uploads, and gets or sets the auto-download flags and
 * the auto-install schedule. Every operation except IsServiceRunning declares UpdaterServiceFault
 * as its fault contract, so those operations send failures to callers as typed faults.
 * DaysOfTheWeekMask is a bit-flag set of weekdays.
 */
using System;
using System.IO;
using System.ServiceModel;

namespace TallaZa.WcfService
{
    /// <summary>
    /// Each day takes its own bit, so days combine with bitwise OR. For example, Monday | Wednesday
    /// | Friday is 2 + 8 + 32 = 42, and AllDays, 127, has all seven bits set. That value fits
    /// easily in the short underlying type.
    /// </summary>
    [Flags]
    public enum DaysOfTheWeekMask: short
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
        AllDays = 127
    }

    [ServiceContract]
    public interface IUpdaterService
    {
        /// <summary>
        /// Returns the package content as a Stream, which the caller can pass to
        /// SaveFileFromService to write it locally.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UpdaterServiceFault))]
        Stream GetUpdatePackage(string updatePackageId);

        [OperationContract]
        [FaultContract(typeof(UpdaterServiceFault))]
        bool IsValidPackage(string updatePackageId, string checkSum);

        [OperationContract]
        [FaultContract(typeof(UpdaterServiceFault))]
        Stream GetServerPatchesFile();

        [OperationContract]
        [FaultContract(typeof(UpdaterServiceFault))]
        Stream GetAutoDlSettingFile();

        [OperationContract]
        [FaultContract(typeof(UpdaterServiceFault))]
        Stream GetRallatoDataFile();

        [OperationContract]
        [FaultContract(typeof(UpdaterServiceFault))]
        void UploadLogFile(UploadLogFileMessage message);

        /// <summary>
        /// Remains part of the contract for older callers, as its Obsolete text says. Removing it
        /// would break clients that still call this operation.
        /// </summary>
        [Obsolete("This is needed for backwards compatibility")]
        [OperationContract]
        [FaultContract(typeof(UpdaterServiceFault))]
        ScheduledSettings GetScheduledSettings();

        [OperationContract]
        [FaultContract(typeof(UpdaterServiceFault))]
        bool IsAutoDownloadCriticalEnabled();

        [OperationContract]
        [FaultContract(typeof(UpdaterServiceFault))]
        bool IsAutoDownloadMinorEnabled();

        [OperationContract]
        [FaultContract(typeof(UpdaterServiceFault))]
        bool IsAutoDownloadMajorEnabled();

        [OperationContract]
        [FaultContract(typeof(UpdaterServiceFault))]
        bool SetAutoDownloadMinorEnabled(bool isEnabled);

        [OperationContract]
        [FaultContract(typeof(UpdaterServiceFault))]
        bool SetAutoDownloadMajorEnabled(bool isEnabled);

        [Obsolete("This is needed for backwards compatibility")]
        [OperationContract]
        [FaultContract(typeof(UpdaterServiceFault))]
        bool SetScheduledUpdatesTime(string scheduledUpdatesTime);

        /// <summary>
        /// Takes the days as DaysOfTheWeek, which is a different type from the DaysOfTheWeekMask
        /// flags declared above.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UpdaterServiceFault))]
        bool ScheduleAutoInstall(TimeSpan timeOfDay, DaysOfTheWeek days);

        [OperationContract]
        [FaultContract(typeof(UpdaterServiceFault))]
        AutoInstallTaskSchedule GetCurrentAutoInstallSchedule();

        [OperationContract]
        [FaultContract(typeof(UpdaterServiceFault))]
        bool IsScheduledUpdatesTimeValid(string scheduledUpdatesTime);

        [OperationContract]
        bool IsServiceRunning();
    }
}
