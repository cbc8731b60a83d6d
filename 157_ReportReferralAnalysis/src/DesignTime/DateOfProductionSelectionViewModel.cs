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
    public class DateOfProductionSelectionViewModel : ViewModels.DateOfProductionSelectionViewModel
    {
        public DateOfProductionSelectionViewModel() : base(null)
        {
        }
    }
}
