using System;
using System.Runtime.Serialization;
using TallaZa;
using System.Management;

namespace TallaZa.WcfService
{
    /// <summary>Stores all settings related to scheduled automatic updates.</summary>
    [DataContract]
    public class AutoInstallTaskSchedule
    {
        /// <summary>Gets or sets the task schedule time.</summary>
        /// <value>The task schedule time.</value>
        [DataMember]
        public int? TaskScheduleTime { get; set; }

        /// <summary>Gets or sets the backup time.</summary>
        /// <value>The backup time.</value>
        [DataMember]
        public int? BackupTime { get; set; }

        /// <summary>The time of day to run the downloads</summary>
        [DataMember]
        public TimeSpan TimeOfDay { get; set; } = new TimeSpan(0,0,0,0);

        [DataMember]
        public DaysOfTheWeek Days { get; set; } = new DaysOfTheWeek();

        /// <summary>Determines whether the specified <see cref="System.Object" />, is equal to this instance.</summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            AutoInstallTaskSchedule other = obj as AutoInstallTaskSchedule;
            if (other == null)
            {
                return false;
            }
            if (!TimeOfDay.Equals(other.TimeOfDay))
            {
                return false;
            }
            if (!object.Equals(Days, other.Days))
            {
                return false;
            }
            return true;
        }
        /// <summary>Returns a hash code for this instance.</summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            return 0;
        }
    }

    [DataContract]
    public class DaysOfTheWeek
    {
        [DataMember]
        public bool Sunday { get; set; }
        [DataMember]
        public bool Monday { get; set; }
        [DataMember]
        public bool Tuesday { get; set; }
        [DataMember]
        public bool Wednesday { get; set; }
        [DataMember]
        public bool Thursday { get; set; }
        [DataMember]
        public bool Friday { get; set; }
        [DataMember]
        public bool Saturday { get; set; }

        public int DayCount {get {
                int count = 0;
                if (Sunday) { count++; }
                if (Monday) { count++; }
                if (Tuesday) { count++; }
                if (Wednesday) { count++; }
                if (Thursday) { count++; }
                if (Friday) { count++; }
                if (Saturday) { count++; }
                return count;
            } }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            DaysOfTheWeek compDays = obj as DaysOfTheWeek;
            if (compDays == null)
            {
                return false;
            }

            if (compDays.Sunday != Sunday) { return false; }
            if (compDays.Monday != Monday) { return false; }
            if (compDays.Tuesday != Tuesday) { return false; }
            if (compDays.Wednesday != Wednesday) { return false; }
            if (compDays.Thursday != Thursday) { return false; }
            if (compDays.Friday != Friday) { return false; }
            if (compDays.Saturday != Saturday) { return false; }
            return true;
        }

        public override int GetHashCode()
        {
            return 0;
        }
        public void  SetDays(DaysOfTheWeekMask dowMask)
        {
            if ((dowMask & DaysOfTheWeekMask.Sunday) != 0) { Sunday = true; }
            if ((dowMask & DaysOfTheWeekMask.Monday) != 0) { Monday = true; }
            if ((dowMask & DaysOfTheWeekMask.Tuesday) != 0) { Tuesday = true; }
            if ((dowMask & DaysOfTheWeekMask.Wednesday) != 0) { Wednesday = true; }
            if ((dowMask & DaysOfTheWeekMask.Thursday) != 0) { Thursday = true; }
            if ((dowMask & DaysOfTheWeekMask.Friday) != 0) { Friday = true; }
            if ((dowMask & DaysOfTheWeekMask.Saturday) != 0) { Saturday = true; }
        }

        public DaysOfTheWeekMask GetDaysMask()
        {
            DaysOfTheWeekMask dowMask = new DaysOfTheWeekMask();
            if (Sunday) { dowMask |= DaysOfTheWeekMask.Sunday; }
            if (Monday) { dowMask |= DaysOfTheWeekMask.Monday;  }
            if (Tuesday) { dowMask |= DaysOfTheWeekMask.Tuesday; }
            if (Wednesday) { dowMask |= DaysOfTheWeekMask.Wednesday; }
            if (Thursday) { dowMask |= DaysOfTheWeekMask.Thursday; }
            if (Friday) { dowMask |= DaysOfTheWeekMask.Friday; }
            if (Saturday) { dowMask |= DaysOfTheWeekMask.Saturday; }
            return dowMask;
        }
    }


    /// <summary>Stores all settings related to scheduled automatic updates.</summary>
    [DataContract]
    [Obsolete]
    public class ScheduledSettings
    {
        /// <summary>Gets or sets the task schedule time.</summary>
        /// <value>The task schedule time.</value>
        [DataMember]
        public int? TaskScheduleTime { get; set; }

        /// <summary>Gets or sets the backup time.</summary>
        /// <value>The backup time.</value>
        [DataMember]
        public int? BackupTime { get; set; }

        /// <summary>Gets or sets the scheduled updates time.</summary>
        /// <value>The scheduled updates time.</value>
        [DataMember]
        public int ScheduledUpdatesTime { get; set; }
    }
}
