using Rallato.Common.Helpers;
using Report.Common.Models;
using Report.Common.Services;
using Report.Common.Services.NonGeneric;
using Report.Common.ViewModels;
using Report.InsurancePaymentSummary.Data;
using Report.InsurancePaymentSummary.Models;
using Report.InsurancePaymentSummary.ViewModels;

namespace Report.InsurancePaymentSummary.DesignTime
{
    public class FilterViewModel : ViewModels.FilterViewModel
    {
        public FilterViewModel() : base(null, null, null, null, null, null,null)
        {
        }

        public override bool CanClose => true;

        public override bool CanSaveModifiedTheme()
        {
            return true;
        }
    }

   
    public class InsurancePaymentSummaryOptionsViewModel : ViewModels.InsurancePaymentSummaryOptionsViewModel
    {
        public InsurancePaymentSummaryOptionsViewModel() : base(null,null)

        {
            IsInsuranceAmountLimitSet = true;
            // 99999 is the MaxValue of the currency max rule in the base view model, so this
            // sample value sits at the top of the valid range.
            InsuranceAmountLimit = 99999;
        }

        
    }
}
