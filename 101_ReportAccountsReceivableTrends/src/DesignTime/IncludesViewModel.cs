/*
 * Design-time includes view model preset to ten months, ending in the current year, with no
 * services passed in.
 */
using System;

namespace Report.AccountsReceivableTrends.DesignTime
{
    public class IncludesViewModel : ViewModels.IncludesViewModel
    {
        public IncludesViewModel()
            : base(null, null, null)
        {
            MonthsIncluded = 10;
            EndingYear = DateTime.Today.Year;
        }
    }
}
