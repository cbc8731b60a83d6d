/*
 * Option enums for reporting: charge and lock form flavours, export age filters with descriptions,
 * export types, aging sort orders starting at 1, past-due buckets, and dental or medical report
 * type.
 */
namespace Rallato.Office.API.Managers
{
    using System.ComponentModel;
    using Rallato.Common;
    using Rallato.Common.Finance;

    public enum EChargeFormFlavor
    {
        Undefined,
        Late,
        Finance
    };

    public enum ELockFormFlavor
    {
        Undefined,
        Perio,
        ClinicalNote,
    };

    public enum ExportFilter
    {
        /// <summary>
        /// Each Description attribute holds the phrase for its unit, such as "week(s) ago" for
        /// Weeks.
        /// </summary>
        [Description("day(s) ago")]         Days,
        [Description("week(s) ago")]        Weeks,
        [Description("month(s) ago")]       Months,
        [Description("year(s) ago")]        Years
    };

    public enum ExportType
    {
        Letters,
        Reports,
        All
    };

    public enum EAgingSortOptions
    {
        /// <summary>
        /// Starts at 1, so ByOver90ToCurrentBalance is 2 and ByLargestToSmallest 3, and 0 matches
        /// no option.
        /// </summary>
        ByGuarantorName = 1,
        ByOver90ToCurrentBalance,
        ByLargestToSmallest
    }


    public enum EDaysPastDue
    {
        Over0,
        Over30,
        Over60,
        Over90
    }

    public enum EReportType
    {	
        DentalReport,
        MedicalReport
    }
}
