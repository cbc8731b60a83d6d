using System;
using System.IO;
using System.Linq;
using Rallato.AdminCore;
using Rallato.AdminCore.Interface;
using Rallato.Common.CommApplet;
using Xunit;

namespace Rallato.AdminCore.Tests
{
    // The applets are created as the communication server does: from the module's IGetAppletsInfo.
    // Mono's registry is pointed at a temporary machine store first.
    public class AdminCoreAppletTests
    {
        static AdminCoreAppletTests()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "admincore-reg-" + Guid.NewGuid().ToString("N")));
        }

        static T Applet<T>()
        {
            var infoType = typeof(DirectorySize).Assembly.GetTypes().Single(t => typeof(IGetAppletsInfo).IsAssignableFrom(t));
            var applet = ((IGetAppletsInfo)Activator.CreateInstance(infoType)).GetAppletsInfo().Single(a => a.ServiceInterface == typeof(T));
            return (T)Activator.CreateInstance(applet.ServiceType);
        }

        [Fact]
        public void AceServerControl_MissingServiceIsReportedNotThrown()
        {
            var ace = Applet<IACEServerControl>();
            Assert.False(ace.StartServer());
            Assert.False(ace.StopServer());
            Assert.Equal(ACEServerStatus.Unknown, ace.GetServerStatus());
        }

        [Fact]
        public void ServerInfo_ReportsDiskAndUtcTime()
        {
            var info = Applet<IGetServerHardDriveInfo>();
            Assert.InRange(info.GetHDFreeSpace(), 1, info.GetHDCapacity());
            Assert.InRange(info.GetServerDateTime(), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
        }

        [Fact]
        public void DirectorySize_SumsTreeWithProgress_AndMissingFolderIsZero()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dirsize" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllBytes(Path.Combine(dir, "a.dat"), new byte[1000]);
            File.WriteAllBytes(Path.Combine(dir, "sub", "b.dat"), new byte[2345]);
            var size = new DirectorySize(dir);
            long last = -1;
            size.ProgressUpdate += (s, current) => last = current;

            Assert.Equal(3345, size.GetSize());
            Assert.Equal(3345, last);
            Assert.Equal(0, new DirectorySize(Path.Combine(dir, "none")).GetSize());
            Directory.Delete(dir, true);
        }

        [Fact]
        public void BackupSchedule_IsStoredAndReadBack_AndCanBeTurnedOff()
        {
            var scheduler = Applet<IBackupScheduler>();
            // No schedule yet and no Windows task to take over on this host: the schedule is off.
            Assert.Equal((DaysOfTheWeekMask)0, scheduler.GetCurrentBackupSchedule().Days.GetDaysMask());

            var days = new DaysOfTheWeek { Monday = true, Thursday = true };
            Assert.True(scheduler.ScheduleBackup(new TimeSpan(22, 15, 0), days));
            var schedule = scheduler.GetCurrentBackupSchedule();
            Assert.Equal(new TimeSpan(22, 15, 0), schedule.TimeOfDay);
            Assert.Equal(DaysOfTheWeekMask.Monday | DaysOfTheWeekMask.Thursday, schedule.Days.GetDaysMask());

            Assert.True(scheduler.UnscheduleBackup());
            Assert.Equal(TimeSpan.Zero, scheduler.GetCurrentBackupSchedule().TimeOfDay);
        }

        [Fact]
        public void RecurringTaskRun_IsScheduled_AndUnscheduleFallsBackToDefault()
        {
            var tasks = Applet<IRecurringTaskScheduler>();
            Assert.True(tasks.ScheduleTaskEngineRun(new TimeSpan(3, 45, 30)));
            Assert.Equal(new TimeSpan(3, 45, 0), tasks.GetCurrentTaskEngineRunTime());

            Assert.True(tasks.UnscheduleTaskEngineRun());
            Assert.Equal(new TimeSpan(2, 30, 0), tasks.GetCurrentTaskEngineRunTime());
        }
    }
}
