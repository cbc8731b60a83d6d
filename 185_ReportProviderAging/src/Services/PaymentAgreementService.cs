/*
 * Service that returns a new PaymentAgreement constructed from the guarantor id on every call.
 */
using Rallato.POAssist.Finance;

namespace Report.ProviderAging.Services
{
    public class PaymentAgreementService : IPaymentAgreementService
    {
        public PaymentAgreement GetAgreement(int guarantorId)
        {
            return new PaymentAgreement(guarantorId);
        }
    }
}
