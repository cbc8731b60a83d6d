/*
 * Remote contract for setting, removing and reading the backup time and its days.
 */
namespace Rallato.AdminCore.Interface {
  using System;
  using System.ServiceModel;
    
  [ServiceContract]
  public interface IBackupScheduler {
    [OperationContract]
    bool ScheduleBackup(TimeSpan TimeOfDay, DaysOfTheWeek days);

    [OperationContract]
    bool UnscheduleBackup();

    [OperationContract]
    BackupTaskSchedule GetCurrentBackupSchedule();
  }
}
