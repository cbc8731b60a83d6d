/*
 * Carries which required settings failed validation, as combinable flags, to handlers of a
 * validation-changed event.
 */
using System;

namespace Brivino.Pos.Core.Settings
{
    public class InvalidSettingsEventArgs : EventArgs
    {
        /// <summary>
        /// Each member is its own bit, so results combine with |; for example PaymentTypes |
        /// PaymentAgreementPaymentType gives 0x30.
        /// </summary>
        [Flags]
        public enum RequiredSettings
        {
            None = 0x00,
            MerchantAccount = 0x01,
            PaymentTypes = 0x10,
            PaymentAgreementPaymentType = 0x20
        }

        public InvalidSettingsEventArgs(RequiredSettings invalidSettings)
        {
            InvalidSettings = invalidSettings;
        }

        public RequiredSettings InvalidSettings { get; set; }
    }
}
