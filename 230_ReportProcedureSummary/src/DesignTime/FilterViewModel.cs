/*
 * Subclass with a parameterless constructor that passes null for all eight FilterViewModel
 * dependencies.
 */
using Report.ProcedureSummary.ViewModels;

namespace Report.ProcedureSummary.DesignTime
{
    public class FilterViewModel : ProcedureSummary.ViewModels.FilterViewModel
    {
        public FilterViewModel() : base(null, null, null, null, null, null, null, null)
        {
        }
    }
}
