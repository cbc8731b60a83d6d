/*
 * Design-time filter view model built with no theme service and with the design-time theme,
 * production date, referral date and includes view models, so a parameterless constructor can
 * create it.
 */
#region Using Statements

using Report.Common.DesignTime;
using Report.Common.ViewModels;
using Report.ReferralAnalysis.ViewModels;

#endregion

namespace Report.ReferralAnalysis.DesignTime
{
    internal class FilterViewModel : ViewModels.FilterViewModel
    {
        #region Default Constructor

        public FilterViewModel()
            : base(null,
                new Common.DesignTime.ThemeSelectionViewModel(),
                new DesignTime.DateOfProductionSelectionViewModel(),
                new DesignTime.DateOfReferralSelectionViewModel(),
                new DesignTime.IncludesSelectionViewModel())
        {
        }

        #endregion Default Constructor
    }
}
