/*
 * Looks up a guarantor's payment agreement by guarantor id.
 */
namespace Report.ProviderAging.Services
{
    public interface IPaymentAgreementService
    {
        Rallato.POAssist.Finance.PaymentAgreement GetAgreement(int guarantorId);
    }
}
