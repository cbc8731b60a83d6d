/*
 * Bit flags for the days, one bit per day starting at Sunday, stored in a short.
 */
namespace Rallato.AdminCore.Interface {
  using System;
  using System.ServiceModel;
  
  // Days of the Week Flags
  [Flags]
  public enum DaysOfTheWeekMask : short {
    Sunday      = 0x0001,
    Monday      = 0x0002,
    Tuesday     = 0x0004,
    Wednesday   = 0x0008,
    Thursday    = 0x0010,
    Friday      = 0x0020,
    Saturday    = 0x0040,
    /// <summary>
    /// This is the OR of all seven day bits.
    /// </summary>
    AllDays     = 0x007f
  }  
}
