/*
 * Stores the payment agreement defaults in two different places.
 * OnlyApplyFromPaymentAgreementOptions goes through OptionsRecord under the PaymentAgreement
 * section, while the due-notification flag goes through RegFuncs app settings under General as the
 * integer 1 or 0. Get builds a fresh PaymentAgreementSettingsData from both stores, and Save
 * writes both back, options first, as two separate calls.
 */
using Rallato.PORep.Misc;
using Rallato.Shared.Nondb;

namespace Pelnero.Common.DataAccess
{
	public class PaymentAgreementSettingsData
	{
		public bool OnlyApplyFromPaymentAgreementOptions { get; set; }
		public bool DisplayPaymentAgreementsDueNotifications { get; set; }
	}

	public class PaymentAgreementDefaultSettingDao : IPaymentAgreementDefaultSettingDao
	{
		#region Constants

		private const string PaymentAgreementOptionsSection = "PaymentAgreement";
		private const string OnlyApplyFromPaymentAgreementOptionsKey = "OnlyApplyFromPaymentAgreement";
		private const string DisplayPaymentAgreementsDueNotificationsRegistrySection = "General";
		private const string DisplayPaymentAgreementsDueNotificationsRegistryKey = "DisplayPaymentAgreementsDueNotifications";

		#endregion Constants


		#region Public methods

		public PaymentAgreementSettingsData Get()
		{
			return new PaymentAgreementSettingsData
			{
				OnlyApplyFromPaymentAgreementOptions = OptionsRecord.GetOptionsValue(PaymentAgreementOptionsSection, OnlyApplyFromPaymentAgreementOptionsKey, false),
				DisplayPaymentAgreementsDueNotifications = ReadNotificationSettingInRegistry(),
			};
		}

		public void Save(PaymentAgreementSettingsData paymentAgreementSettingData)
		{
			OptionsRecord.SetOptionsValue(PaymentAgreementOptionsSection, OnlyApplyFromPaymentAgreementOptionsKey, paymentAgreementSettingData.OnlyApplyFromPaymentAgreementOptions);
			SaveNotificationSettingInRegistry(paymentAgreementSettingData.DisplayPaymentAgreementsDueNotifications);
		}

		#endregion Public methods


		#region Private methods

		private bool ReadNotificationSettingInRegistry()
		{
			// The value 1 is passed in as the default, so an absent setting reads as notifications
			// on; only a stored value equal to 1 gives true, and 0 or 2 read as false.
			var trueValue = 1;
			return (int)RegFuncs.ReadAppSettings(DisplayPaymentAgreementsDueNotificationsRegistrySection, DisplayPaymentAgreementsDueNotificationsRegistryKey, trueValue, false) == trueValue;
		}

		private static void SaveNotificationSettingInRegistry(bool displayPaymentAgreementsDueNotifications)
		{
			// Writes 1 for true and 0 for false, which matches the equality test against 1 in
			// ReadNotificationSettingInRegistry.
			RegFuncs.WriteAppSettings(DisplayPaymentAgreementsDueNotificationsRegistrySection, DisplayPaymentAgreementsDueNotificationsRegistryKey, displayPaymentAgreementsDueNotifications ? 1 : 0);
		}

		#endregion Private methods
	}
}
