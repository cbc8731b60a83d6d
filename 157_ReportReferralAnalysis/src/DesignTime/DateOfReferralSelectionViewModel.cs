using System.Windows.Controls;
using Report.Common.Services.NonGeneric;
using Rallato.Controls.ControlsCore;
using Rallato.Common.Helpers;
using Report.Common.DesignTime;
using Report.Common.ValidationRules;
using Report.Common.Models;
using Rallato.Common.ExtensionMethods.BooleanExtensions;

namespace Report.ReferralAnalysis.DesignTime
{
    public class DateOfReferralSelectionViewModel : ViewModels.DateOfReferralSelectionViewModel
    {
        public DateOfReferralSelectionViewModel() : base(null)
        {
        }
    }
}
