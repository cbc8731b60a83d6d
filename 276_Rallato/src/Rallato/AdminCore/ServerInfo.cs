/*
 * Reports the capacity and free space of the drive holding this assembly, returning 0 when either
 * cannot be read, and the server clock in UTC.
 */
using System;
using System.IO;
using System.Diagnostics;
using Rallato.AdminCore.Interface;

namespace Rallato.AdminCore
{
    public class ServerInfo :
        IGetServerHardDriveInfo
    {
        public ServerInfo()
        {
        }

        public Int64 GetHDCapacity()
        {
            try
            {
                FileInfo fi = new System.IO.FileInfo(typeof(ServerInfo).Assembly.Location);
                // The root of the assembly's folder, such as C:\, names the drive to measure.
                DriveInfo di = new DriveInfo(fi.Directory.Root.ToString());
                return (Int64)di.TotalSize;
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("Exception in GetHDCapacity: "  + ex.Message);
            }
            return 0;
        }

        public Int64 GetHDFreeSpace()
        {
            try
            {
                FileInfo fi = new System.IO.FileInfo(typeof(ServerInfo).Assembly.Location);
                DriveInfo di = new DriveInfo(fi.Directory.Root.ToString());
                // AvailableFreeSpace counts only space the current account may use, so under disk
                // quotas it can be below the drive's total free space.
                return (Int64)di.AvailableFreeSpace;
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("Exception in GetHDFreeSpace: " + ex.Message);
            }
            return 0;
        }

        // Returns the date & time of the server
        public DateTime GetServerDateTime()
        {
            // Returned in UTC rather than the server's local time.
            return DateTime.Now.ToUniversalTime();
        }
    }  
}
