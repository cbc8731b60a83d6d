using Rallato.PORep.Practice;
using Rallato.PORep.ViewBasedClasses;

namespace Rallato.POAssist
{
    public partial class Provider
    {
        private string _adaId;

        /// <summary>The provider's ADA registration id (214 sends it as the provider's TIN).</summary>
        public string AdaId => _adaId ?? (_adaId = new ProviderRecord(ProviderId).AdaId ?? string.Empty);
    }

    public partial class InsurancePlan
    {
        private string _payerId;

        /// <summary>The plan's electronic payer id (v_insurance_plans.payor_id).</summary>
        public string PayerId => _payerId ?? (_payerId = PlanId == 0 ? string.Empty : new v_InsurancePlan(PlanId).Payor_id ?? string.Empty);
    }

    public partial class Claim
    {
        /// <summary>The claim's insurance carrier.</summary>
        public int InsID => record.InsID;
    }
}
