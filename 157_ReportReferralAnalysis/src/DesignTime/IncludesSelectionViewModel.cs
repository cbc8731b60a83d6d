/*
 * Design-time includes view model. Its parameterless constructor passes a null theme service to
 * the base, which still runs ApplyTheme and the error check.
 */
#region Using Statements

using Report.Common.Models;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ValidationRules;
using Report.ReferralAnalysis.Models;
using System.Windows.Controls;

#endregion

namespace Report.ReferralAnalysis.DesignTime
{
    public class IncludesSelectionViewModel : ViewModels.IncludesSelectionViewModel
    {
        public IncludesSelectionViewModel()
            : base(null)
        {
        }
    }
}
