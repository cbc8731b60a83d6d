/*
 * Parameterless IncludesViewModel subclass that hands a null theme service to its base
 * constructor.
 */
using Report.ProcedureSummary.ViewModels;

namespace Report.ProcedureSummary.DesignTime
{
    public class IncludesViewModel : ProcedureSummary.ViewModels.IncludesViewModel
    {
        public IncludesViewModel() : base(null)
        {
        }
    }
}
