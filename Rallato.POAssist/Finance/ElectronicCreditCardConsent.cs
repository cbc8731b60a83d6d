using Rallato.Common.Progress;
using Rallato.PORep.Consents;
using Rallato.POAssist.Progress.TxCases;

namespace Rallato.POAssist.Finance
{
    /// <summary>
    /// A patient's consent to keep a credit card on file (admin.signedconsent of type
    /// CreditCardConsent), signed by the patient alone; 120's ConsentFormService creates and shows it.
    /// </summary>
    public class ElectronicCreditCardConsent : ElectronicConsent
    {
        private ElectronicCreditCardConsent(SignedConsentRecord record) : base(record)
        {
        }

        /// <summary>The signed consent's id, 0 until the consent dialog has written it.</summary>
        public int ConsentId { get { return ConsentRecord.SignedConsentId; } }

        public static ElectronicCreditCardConsent CreateNewConsent(string patientName, string creditCardLastFour, int consentFormId, string practiceName)
        {
            SignedConsentRecord record = new SignedConsentRecord();
            record.eConsentType = EConsentType.CreditCardConsent;
            record.ConsentFormId = consentFormId;
            record.AdditionalInfo = patientName + ", card ending " + creditCardLastFour + ", " + practiceName;
            return new ElectronicCreditCardConsent(record);
        }

        public static ElectronicCreditCardConsent CreateSignedConsent(SignedConsentRecord record)
        {
            return new ElectronicCreditCardConsent(record);
        }
    }
}
