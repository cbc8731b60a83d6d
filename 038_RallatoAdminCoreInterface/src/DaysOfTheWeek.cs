/*
 * Holds the days a task runs as seven serializable booleans, and converts them to and from the
 * DaysOfTheWeekMask bit flags. Instances compare by their flags, not by reference.
 */
namespace Rallato.AdminCore.Interface {
  using System.Runtime.Serialization;
  using System.ServiceModel;

  [DataContract]
  public class DaysOfTheWeek {
    [DataMember]
    public bool Sunday {get;set;}

    [DataMember]
    public bool Monday {get;set;}
    
    [DataMember]
    public bool Tuesday {get;set;}
   
    [DataMember]
    public bool Wednesday {get;set;}
    
    [DataMember]
    public bool Thursday {get;set;}
   
    [DataMember]
    public bool Friday {get;set;}
    
    [DataMember]
    public bool Saturday {get;set;}

    /// <summary>
    /// Counts the days that are set; for example, Monday, Wednesday and Friday give 3.
    /// </summary>
    public int DayCount {
      get {
        int res = 0;
        if (Sunday) res++;
        if (Monday) res++;
        if (Tuesday) res++;
        if (Wednesday) res++;
        if (Thursday) res++;
        if (Friday) res++;
        if (Saturday) res++;
        return res;
      }
    }

    /// <summary>
    /// Equal only when the other object is also a DaysOfTheWeek and all seven flags match pairwise.
    /// </summary>
    public override bool Equals(object obj) {
      if (obj == null)
        return false;
      DaysOfTheWeek dow = obj as DaysOfTheWeek;
      if (dow == null)
        return false;

      if (dow.Sunday != Sunday) return false;
      if (dow.Monday != Monday) return false;
      if (dow.Tuesday != Tuesday) return false;
      if (dow.Wednesday != Wednesday) return false;
      if (dow.Thursday != Thursday) return false;
      if (dow.Friday != Friday) return false;
      if (dow.Saturday != Saturday) return false;
      return true;
    }

    public override int GetHashCode() {
      return base.GetHashCode();
    }
    /// <summary>
    /// Turns on each day whose bit is in the mask and leaves other days as they are, so it adds to
    /// the current days and never clears one. For example, mask 0x0022 sets Monday and Friday. Call
    /// it on a new instance to get exactly the mask's days.
    /// </summary>
    public void SetDays(DaysOfTheWeekMask dowMask) {
      if ((dowMask & DaysOfTheWeekMask.Sunday) > 0)
        Sunday = true;
      if ((dowMask & DaysOfTheWeekMask.Monday) > 0)
        Monday = true;
      if ((dowMask & DaysOfTheWeekMask.Tuesday) > 0)
        Tuesday = true;
      if ((dowMask & DaysOfTheWeekMask.Wednesday) > 0)
        Wednesday = true;
      if ((dowMask & DaysOfTheWeekMask.Thursday) > 0)
        Thursday = true;
      if ((dowMask & DaysOfTheWeekMask.Friday) > 0)
        Friday = true;
      if ((dowMask & DaysOfTheWeekMask.Saturday) > 0)
        Saturday = true;
    }

    /// <summary>
    /// Builds the mask from the flags and is the reverse of SetDays. With all seven days set, the
    /// result is 0x007f, which equals AllDays.
    /// </summary>
    public DaysOfTheWeekMask GetDaysMask() {
      DaysOfTheWeekMask res = (DaysOfTheWeekMask)0;
      if (Sunday)
        res |= DaysOfTheWeekMask.Sunday;
      if (Monday)
        res |= DaysOfTheWeekMask.Monday;
      if (Tuesday)
        res |= DaysOfTheWeekMask.Tuesday;
      if (Wednesday)
        res |= DaysOfTheWeekMask.Wednesday;
      if (Thursday)
        res |= DaysOfTheWeekMask.Thursday;
      if (Friday)
        res |= DaysOfTheWeekMask.Friday;
      if (Saturday)
        res |= DaysOfTheWeekMask.Saturday;
      return res;
    }
  }
}
