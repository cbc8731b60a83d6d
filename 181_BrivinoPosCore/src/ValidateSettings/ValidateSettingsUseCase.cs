/*
 * Settings are valid only when at least one payment type has DorroRixPayment set and
 * PaymentAgreementPaymentType is not -1. A null or empty payment list counts as invalid.
 */
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;
using System.Collections.Generic;
using System.Linq;

namespace Brivino.Pos.Core.ValidateSettings
{
    public class ValidateSettingsUseCase : IValidateSettingsUseCase
    {
        public bool AreSettingsValid(SettingsModel settingsModel)
        {
            return DoesDorroRixPaymentTypeExist(settingsModel.PaymentTypes) && settingsModel.PaymentAgreementPaymentType != -1;
        }

        private bool DoesDorroRixPaymentTypeExist(List<IPaymentType> paymentTypes)
        {
            return paymentTypes?.Any(payment => payment.DorroRixPayment) == true;
        }
    }
}
