/*
 * Design-time subclass of the referral date view model; its parameterless constructor passes a
 * null theme service to the base.
 */
using System.Windows.Controls;
using Report.Common.Services.NonGeneric;
using Rallato.Common.Helpers;
using Report.Common.DesignTime;
using Report.Common.ValidationRules;
using Report.Common.Models;

namespace Report.ReferralAnalysis.DesignTime
{
    public class DateOfReferralSelectionViewModel : ViewModels.DateOfReferralSelectionViewModel
    {
        public DateOfReferralSelectionViewModel() : base(null)
        {
        }
    }
}
