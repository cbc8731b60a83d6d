using System;

namespace Rallato.Common.RecurringTasks
{
    /// <summary>
    /// Data for a range of dates, or a single date. Union class
    /// </summary>
    public interface ISpecificDateOrRangeData
    {
        /// <summary>
        /// true for absolute range, false for relative range
        /// </summary>
        bool UseAbsoluteRange { get; set;} 
        /// <summary>
        /// Range end, assign this to FromAbsoluteDate for SingleDates
        /// </summary>
        DateTime ToAbsoluteDate { get; set;}
        /// <summary>
        /// Range start, assign this to ToAbsoluteDate for SingleDates
        /// </summary>
        DateTime FromAbsoluteDate { get; set;}        
        /// <summary>
        /// ToUnitValue is the number of steps away from the ToDateOption, currently 0 - 255.
        /// </summary>
        int ToUnitValue { get; set; }
        /// <summary>
        /// ToDateOption is the relative value Previous | Next | Today | All.
        /// </summary>
        EDateOption ToDateOption { get; set; }
        /// <summary>
        /// ToRelativeDateOffset is the period to use for computing the relative date, Days | Weeks | Months | Years.
        /// </summary>
        ERelativeDateOffset ToRelativeDateOffset { get; set; }
        /// <summary>
        /// FromUnitValue is the number of steps away from the FromDateOption, currently 0 - 255.
        /// </summary>
        int FromUnitValue { get; set; }
        /// <summary>
        /// FromDateOption is the relative value Previous | Next | Today | All.
        /// </summary>
        EDateOption FromDateOption { get; set; }
        /// <summary>
        /// FromRelativeDateOffset is the period to use for computing the relative date, Days | Weeks | Months | Years.
        /// </summary>
        ERelativeDateOffset FromRelativeDateOffset { get; set; }   
    }
}
