using Rallato.Common.Progress;
using Rallato.Persist.Common;
using Rallato.PORep.Consents;
using Rallato.PORep.Signature;

namespace Rallato.POAssist.Progress.TxCases
{
    /// <summary>
    /// The signing state of a consent and its writing: new signatures (admin.signature) are
    /// written first, then the consent row (admin.signedconsent) with their ids.
    /// </summary>
    public partial class ElectronicConsent
    {
        public bool PatientSigned { get { return PatientSignature != null; } }
        public bool PracticeSigned { get { return PraticeSignature != null; } }
        public bool HasBothSignatures { get { return PatientSigned && PracticeSigned; } }
        public bool IsSigned { get { return PatientSigned || PracticeSigned; } }
        public bool IsNew { get { return ConsentRecord.SignedConsentId == 0; } }
        public string FormText { get { return RtfString; } }
        public EConsentType ConsentType { get { return ConsentRecord.eConsentType; } }

        /// <summary>A credit card consent is signed by the patient alone.</summary>
        public bool ShowPracticeSignature { get { return ConsentType != EConsentType.CreditCardConsent; } }

        public string Note
        {
            get { return ConsentRecord.Note; }
            set { ConsentRecord.Note = value; }
        }

        public string CaseInfoNote
        {
            get { return ConsentRecord.AdditionalInfo; }
            set { ConsentRecord.AdditionalInfo = value; }
        }

        public string PatientSignerRelationship
        {
            get { return ConsentRecord.PatSignerRelationship; }
            set { ConsentRecord.PatSignerRelationship = value; }
        }

        private bool SaveSignatures(IConnection con)
        {
            if (PatientSignature != null && PatientSignature.SignatureId == 0)
            {
                if (!PatientSignature.Insert(con))
                    return false;
                ConsentRecord.PatientSignatureId = PatientSignature.SignatureId;
            }
            if (PraticeSignature != null && PraticeSignature.SignatureId == 0)
            {
                if (!PraticeSignature.Insert(con))
                    return false;
                ConsentRecord.PraticeSignatureId = PraticeSignature.SignatureId;
            }
            return true;
        }

        public DBOpResult DbAdd(IConnection con)
        {
            bool ok = SaveSignatures(con) && ConsentRecord.Insert(con);
            return new DBOpResult(ok ? EDBResult.Success : EDBResult.Failed);
        }

        public DBOpResult DbUpdate(IConnection con)
        {
            bool ok = SaveSignatures(con) && ConsentRecord.Update(con);
            return new DBOpResult(ok ? EDBResult.Success : EDBResult.Failed);
        }

        public DBOpResult DbDelete()
        {
            return new DBOpResult(ConsentRecord.Delete() ? EDBResult.Success : EDBResult.Failed);
        }
    }

    /// <summary>A consent of a treatment case, not yet written until its dialog saves it.</summary>
    public class ElectronicTxConsent : ElectronicConsent
    {
        private ElectronicTxConsent(SignedConsentRecord record) : base(record)
        {
        }

        /// <summary>Saved: the signing dialog wrote it to the database.</summary>
        public bool IsValid { get { return !IsNew; } }

        public static ElectronicTxConsent CreateNewConsent(EConsentType type, TxCase txCase, int consentFormId)
        {
            SignedConsentRecord record = new SignedConsentRecord();
            record.eConsentType = type;
            record.OwnerObjectId = txCase.CaseId;
            record.ConsentFormId = consentFormId;
            record.AdditionalInfo = txCase.GenerateCaseInfo();
            return new ElectronicTxConsent(record);
        }
    }
}
