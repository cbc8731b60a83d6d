/*
 * Creates and shows credit-card consent forms. NewConsentForm builds a consent from the patient
 * name, the card's last four digits, the first active authorize-card form and the practice name.
 * It shows the consent modally and returns its id only when the user confirms. ShowConsentForm
 * loads a signed consent by id and displays it.
 */
using Rallato.Common;
using Rallato.POAssist.Finance;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.TokenizeCreditCard;
using System.Windows.Forms;

namespace Pelnero.DorroRix.DataAccess
{
    public class ConsentFormService : IConsentFormService
    {
        private readonly IPracticeSettingsDao practiceSettingsDao;
        private readonly ILog log = Logging.MakeLogger(typeof(ConsentFormService));

        /// <summary>
        /// The settings DAO is used only to get the practice name printed on the consent.
        /// </summary>
        public ConsentFormService(IPracticeSettingsDao practiceSettingsDao) => this.practiceSettingsDao = practiceSettingsDao;

        public int NewConsentForm(string patientName, string creditCardLastFour)
        {
            log.Info("Creating new credit card consent form");

            var practiceSettingsValues = practiceSettingsDao.Load(new DorroRixDataId(false));

            var consent = ElectronicCreditCardConsent.CreateNewConsent(
                                    patientName,
                                    creditCardLastFour,
                                    GetCreditCardConsentFormId(),
                                    practiceSettingsValues.PracticeName); 

            log.Info("Show credit card consent form");
            // The consent id is returned only for DialogResult.OK. Any other result returns 0, so
            // callers read 0 as a cancel.
            if (Rallato.ElectronicConsent.Forms.CreditCardConsentForm.Launch(consent, patientName) == DialogResult.OK)
            {
                log.Info("Consent created");
                return consent.ConsentId;
            }

            log.Info("Consent CANCELED");
            return 0;
        }

        public void ShowConsentForm(int signedConsentId)
        {
            log.Info("Display signed consent");
            var signedConsentRecord = new Rallato.PORep.Consents.SignedConsentRecord(signedConsentId);
            // A ConsentFormId of 0 is taken to mean no signed consent exists for that id, and
            // nothing is shown.
            if (signedConsentRecord.ConsentFormId != 0)
            {
                Rallato.ElectronicConsent.SignedConsentForm.Launch(ElectronicCreditCardConsent.CreateSignedConsent(signedConsentRecord));
            }
        }

        private int GetCreditCardConsentFormId()
        {
            var consentForms = Rallato.PORep.Consents.ConsentFormRecord.LoadActiveForms(Rallato.Common.Progress.EConsentType.AuthorizeCreditCard);
            // Takes the first active form in list order. When none exists it returns 0, which is
            // still passed on to CreateNewConsent.
            if (consentForms.Count > 0)
            {
                return consentForms[0].ConsentFormId;
            }
            return 0;
        }
    }
}
