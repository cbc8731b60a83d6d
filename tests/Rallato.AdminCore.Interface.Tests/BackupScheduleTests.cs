using System;
using System.IO;
using System.Runtime.Serialization;
using Rallato.AdminCore.Interface;
using Xunit;

namespace Rallato.AdminCore.Interface.Tests
{
    public class BackupScheduleTests
    {
        [Fact]
        public void ScheduleCrossesTheWireWithItsDays()
        {
            var days = new DaysOfTheWeek();
            days.SetDays(DaysOfTheWeekMask.Monday | DaysOfTheWeekMask.Friday);
            var sent = new BackupTaskSchedule { TimeOfDay = new TimeSpan(23, 30, 0), Days = days };

            var ser = new DataContractSerializer(typeof(BackupTaskSchedule));
            var ms = new MemoryStream();
            ser.WriteObject(ms, sent);
            ms.Position = 0;
            var got = (BackupTaskSchedule)ser.ReadObject(ms);

            Assert.Equal(sent, got);
            Assert.Equal(2, got.Days.DayCount);
            Assert.Equal(DaysOfTheWeekMask.Monday | DaysOfTheWeekMask.Friday, got.Days.GetDaysMask());
            got.Days.Saturday = true;
            Assert.NotEqual(sent, got);
        }
    }
}
