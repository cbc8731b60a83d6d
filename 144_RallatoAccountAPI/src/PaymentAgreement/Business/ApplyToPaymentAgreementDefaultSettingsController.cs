/*
 * Shows the payment agreement default settings dialog modally; the view model reads stored values
 * from a new DAO as it is built, and the flag only decides whether the notifications checkbox is
 * visible.
 */
using Pelnero.Common.DataAccess;
using Rallato.AccountAPI.PaymentAgreement.Forms;

namespace Rallato.AccountAPI.PaymentAgreement.Business
{
    public static class ApplyToPaymentAgreementDefaultSettingsController
    {
        public static void Execute(bool isDorroRixEnabled)
        {
            var paymentAgreementDefaultSettingDao = new PaymentAgreementDefaultSettingDao();
            var viewModel = new ApplyToPaymentAgreementDefaultViewModel(paymentAgreementDefaultSettingDao, isDorroRixEnabled);
            var view = new ApplyToPaymentAgreementDefaultView(viewModel);
            view.ShowDialog();
        }
    }
}
