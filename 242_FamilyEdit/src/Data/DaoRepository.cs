/*
 * Holds one instance of each data-access object that the family edit code uses, each exposed as a
 * settable property. Every property is null until CreateAllDataAccess fills it with a concrete
 * implementation. The setters are public, so any single object can be swapped afterwards. Some
 * objects share dependencies. The warning DAO is handed to both PatientInfoDao and FamilyEditDao.
 * FamilyEditDao also receives the same patient info and payment agreement record instances held
 * here, so changes made through one path can be seen through the others.
 */
using System;
using Rallato.Common;
using FamilyEdit.Data.PatientNoticeManager;
using FamilyEdit.EntityManager;
using Pelnero.FamilyEdit.Data;

namespace FamilyEdit.Data
{
    public class DaoRepository : IDaoRepository
    {
        public IFamilyEditWarningDao FamilyEditWarningI { get; set; }
        public IFamilyBalance FamilyProcLogRecordsI { get; set; }
        public IPatientInfoDao PatientInfoI { get; set; }
        public IPatientClaimDao PatientClaimI { get; set; }
        public IPaymentAgreementDao PaymentAgreementI { get; set; }
        public IPaymentAgreementRecord PaymentAgreementRecordI { get; set; }
        public ITotalsRecordDao TotalsRecordI { get; set; }
        public IAdjustmentRecDao AdjustmentRecI { get; set; }
        public IInsuredRecordDao InsuredRecordDaoI { get; set; }
        public IFamilyEditDao FamilyEditI { get; set; }
        public IAgingRecordDao AgingRecordDaoI { get; set; }
        public IAddressRecDao AddressRecDaoI { get; set; }
        public IWebPatientRecDao WebPatientRecDaoI { get; set; }
        public IPatientAlertNoteRecordDao PatientAlertNoteRecordDaoI { get; set; }
        public IPaymentAgreementNotesRecDao PaymentAgreementNotesRecDaoI { get; set; }
        public IGuarNoteRecordDao GuarNoteRecordDaoI { get; set; }
        public IAdjustmentNoteRecordDao AdjustmentNoteRecordDaoI { get; set; }
        public IGenericNoteRecordDao GenericNoteRecordDaoI { get; set; }
        public IPatAlertLinkDao PatAlertLinkDaoI { get; set; }
        public IPatientAlertsRecordDao PatientAlertsRecordDaoI { get; set; }
        public IEntityLinkRecordDao EntityLinkRecordDaoI { get; set; }
        public IRecallPendingDao RecallPendingDaoI { get; set; }
        public IPatientRecDao PatientRecDaoI { get; set; }
        /// <summary>
        /// Unlike the other properties, this one has a concrete class type, so any replacement must
        /// be a PayPlanRecordDao or a subclass of it.
        /// </summary>
        public PayPlanRecordDao PayPlanRecordDaoI { get; set; }
        public IHistPatRecordDao HistPatRecordDaoI { get; set; }
        public ICreditCardTokenDao CreditCardTokenDaoI { get; set; }
        public IAccountSubmissionsDao AccountSubmissionsDaoI { get; set; }
        public IOnlinePaymentQueueDao OnlinePaymentQueueDaoI { get; set; }
        public IOptionsProviderService OptionsProviderServiceI { get; set; }

        /// <summary>
        /// The order matters. FamilyEditWarningI must exist before PatientInfoDao is built, and
        /// FamilyEditWarningI, PatientInfoI and PaymentAgreementRecordI must all be set before
        /// FamilyEditDao is constructed, or it would receive nulls. Calling this again replaces
        /// every instance, and references taken earlier still point at the old objects. The today
        /// value goes only to PatientInfoDao.
        /// </summary>
        public void CreateAllDataAccess(DateTime today)
        {
            FamilyEditWarningI = new FamilyEditWarningDao();
            FamilyProcLogRecordsI = new FamilyBalance();
            PatientInfoI = new PatientInfoDao(today, FamilyEditWarningI);
            PatientClaimI = new PatientClaimDao();
            PaymentAgreementI = new PaymentAgreementDao();
            PaymentAgreementRecordI = new PaymentAgreementRecord();
            TotalsRecordI = new TotalsRecordDao();
            AdjustmentRecI = new AdjustmentRecDao();
            InsuredRecordDaoI = new InsuredRecordDao();
            FamilyEditI = new FamilyEditDao(FamilyEditWarningI, PatientInfoI, PaymentAgreementRecordI);
            AgingRecordDaoI = new AgingRecordDao();
            AddressRecDaoI = new AddressRecDao();
            WebPatientRecDaoI = new WebPatientRecDao();
            PatientAlertNoteRecordDaoI = new PatientAlertNoteRecordDao();
            PaymentAgreementNotesRecDaoI = new PaymentAgreementNotesRecDao();
            GuarNoteRecordDaoI = new GuarNoteRecordDao();
            AdjustmentNoteRecordDaoI = new AdjustmentNoteRecordDao();
            GenericNoteRecordDaoI = new GenericNoteRecordDao();
            PatAlertLinkDaoI = new PatAlertLinkDao(null);
            PatientAlertsRecordDaoI = new PatientAlertsRecordDao(null);
            EntityLinkRecordDaoI = new EntityLinkRecordDao();
            PatientRecDaoI = new PatientRecDao();
            PayPlanRecordDaoI = new PayPlanRecordDao();
            RecallPendingDaoI = new RecallPendingDao();
            HistPatRecordDaoI = new HistPatRecordDao();
            CreditCardTokenDaoI = new CreditCardTokenDao();
            AccountSubmissionsDaoI = new AccountSubmissionsDao();
            OnlinePaymentQueueDaoI = new OnlinePaymentQueueDao();
            // Taken from OptionsProvider.Default rather than constructed here like the others.
            OptionsProviderServiceI = OptionsProvider.Default;
        }
    }
}
