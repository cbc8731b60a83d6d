using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ReportManager.PAImportUtility.Models
{
    /// <summary>
    /// How far back the import reaches: positive values are years back, negative values months
    /// back (StartViewModel.GetDateRange), All takes every report.
    /// </summary>
    public enum ImportRange
    {
        [Description("All"), Display(Order = 5)] All = 0,
        [Description("Last 6 months"), Display(Order = 0)] Last6Months = -6,
        [Description("Last year"), Display(Order = 1)] LastYear = 1,
        [Description("Last 2 years"), Display(Order = 2)] Last2Years = 2,
        [Description("Last 3 years"), Display(Order = 3)] Last3Years = 3,
        [Description("Last 5 years"), Display(Order = 4)] Last5Years = 5,
    }
}
