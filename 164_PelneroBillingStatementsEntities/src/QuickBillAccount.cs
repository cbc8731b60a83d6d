/*
 * Settings for one QuickBill account: credentials, accepted card brands, statement color, enabled
 * delivery channels, text consent, registration code and Worldpay settings. The string members
 * start empty, the color starts as "Red", and WorldpaySettings starts as a new object. A freshly
 * built account therefore holds no null references.
 */
using Brivino.Pos.Worldpay.Core.Settings;

namespace Pelnero.BillingStatements.Entities
{
    public class QuickBillAccount
    {
        public bool Default { get; set; }

        public string AccountId { get; set; } = string.Empty;

        public string Name { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

        public bool Mastercard { get; set; }

        public bool Visa { get; set; }

        public bool Discover { get; set; }

        public bool Amex { get; set; }

        public string Color { get; set; } = "Red";

        public bool EnableEStatementsPayments { get; set; }

        public bool EstatementsEnabled { get; set; }

        public bool MailedStatementsEnabled { get; set; }

        public bool TextStatementsEnabled { get; set; }

        public bool TextConsentGiven { get; set; }

        public string RegistrationCode { get; set; } = string.Empty;

        public GlobalWorldpaySettings WorldpaySettings { get; set; } = new GlobalWorldpaySettings();
    }
}
