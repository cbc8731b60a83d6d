using System;
using Rallato.PORep.Consents;
using Rallato.PORep.Signature;

namespace Rallato.POAssist.Progress.TxCases
{
    /// <summary>
    /// A signed consent (admin.signedconsent row) with its form (admin.consentform) and the
    /// patient's and practice's signatures (admin.signature), as the consent report prints it.
    /// </summary>
    public partial class ElectronicConsent
    {
        public ElectronicConsent()
        {
        }

        public ElectronicConsent(SignedConsentRecord record)
        {
            ConsentRecord = record;
            ConsentFormRecord form = new ConsentFormRecord(record.ConsentFormId);
            FormName = form.Name;
            RtfString = form.Text;
            if (record.PatientSignatureId != 0)
                PatientSignature = new SignatureRecord(record.PatientSignatureId);
            if (record.PraticeSignatureId != 0)
                PraticeSignature = new SignatureRecord(record.PraticeSignatureId);
        }

        public SignedConsentRecord ConsentRecord { get; private set; }
        public string FormName { get; set; }
        public string RtfString { get; set; }
        public SignatureRecord PatientSignature { get; set; }
        public SignatureRecord PraticeSignature { get; set; }

        /// <summary>The additional information and notes written when the consent was signed.</summary>
        public string CompositeNote
        {
            get
            {
                if (ConsentRecord == null)
                    return string.Empty;
                return (ConsentRecord.AdditionalInfo + "\r\n" + ConsentRecord.AdditionalNotes).Trim();
            }
        }
    }
}
