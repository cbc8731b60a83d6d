/*
 * Declares loading and saving the two payment agreement settings held in
 * PaymentAgreementSettingsData.
 */
namespace Pelnero.Common.DataAccess
{
	public interface IPaymentAgreementDefaultSettingDao
	{
		#region Public methods

		PaymentAgreementSettingsData Get();

		void Save(PaymentAgreementSettingsData paymentAgreementSettingData);

		#endregion Public methods
	}
}
