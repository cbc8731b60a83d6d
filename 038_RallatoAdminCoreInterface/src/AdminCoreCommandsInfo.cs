/*
 * Holds the fixed endpoint names and port numbers for the admin services, pairing one address
 * string with one port for each service contract. Client and server must read the same pairs to
 * reach each other.
 */
namespace Rallato.AdminCore.Interface {
  using System;

  /// <summary>
  /// Each service gets its own port, running upward from 6603 to 6607, so no two endpoints share a
  /// listener.
  /// </summary>
  public static class AdminCoreCommandsInfo {
    // ACE Server Control
    public const string ACEServerControlAddress = "ACEServerControl";
    public const Int32  ACEServerControlPort = 6603;

    // Server Hard Drive Info
    public const string ServerHDInfoAddress = "ServerMachineHDInfo";
    public const Int32  ServerHDInfoPort = 6604;

    // Server Folder Info
    public const string ServerFolderInfoAddress = "ServerFolderInfo";
    public const Int32  ServerFolderInfoPort = 6605;
    
    // Backup Scheduling
    public const string BackupSchedulerAddress = "BackupSchedulerInfo";
    public const Int32 BackupSchedulerPort = 6606;

    // Recurring Scheduled Tasks
    public const string RecurringScheduledTasksAddress = "RecurringScheduledTasks";
    public const Int32 RecurringScheduledTasksPort = 6607;
  }
}
