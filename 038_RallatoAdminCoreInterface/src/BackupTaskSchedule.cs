/*
 * Stores the backup schedule as a time of day plus the days it runs. Two schedules compare equal
 * when both the time and every day flag match.
 */
namespace Rallato.AdminCore.Interface {
  using System;
  using System.Runtime.Serialization;
  using System.ServiceModel;

  [DataContract]
  public class BackupTaskSchedule {
    [DataMember]
    public TimeSpan TimeOfDay { get; set; } = new TimeSpan(0, 0, 0, 0);

    [DataMember]
    public DaysOfTheWeek Days { get; set; } = new DaysOfTheWeek();

    public override bool Equals(object obj) {
      BackupTaskSchedule other = obj as BackupTaskSchedule;
      if (other == null)
        return false;
      if (!TimeOfDay.Equals(other.TimeOfDay))
        return false;
      // Day comparison defers to DaysOfTheWeek.Equals, which checks the flags one by one.
      if (!Days.Equals(other.Days))
        return false;

      return true;
    }

    public override int GetHashCode() {
      return base.GetHashCode();
    }
  }
}
