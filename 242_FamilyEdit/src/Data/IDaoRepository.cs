using System;
using Pelnero.FamilyEdit.Data;
using Rallato.Common;
using Rallato.Persist.Common;

namespace FamilyEdit.Data
{
    /// <summary>
    /// Provide a single location to allow the creation of data access objects to the database.
    /// </summary>
    public interface IDaoRepository
    {
        #region Properties

        /// <summary>
        /// Adjustment Class
        /// </summary>
        IAdjustmentRecDao AdjustmentRecI { get; set; }

        /// <summary>
        /// Ledger Warnings Class
        /// </summary>
        IFamilyEditWarningDao FamilyEditWarningI { get; set; }

        /// <summary>
        /// Procedure Log Class
        /// </summary>
        IFamilyBalance FamilyProcLogRecordsI { get; set; }

        /// <summary>
        /// Patient Claim List Class
        /// </summary>
        IPatientClaimDao PatientClaimI { get; set; }

        /// <summary>
        /// The Patient Info Access Object.
        /// </summary>
        IPatientInfoDao PatientInfoI { get; set; }

        /// <summary>
        /// The Payment Agreement Access Object.
        /// </summary>
        IPaymentAgreementDao PaymentAgreementI { get; set; }

        /// <summary>
        /// The Payment Agreement Record Access Object.
        /// </summary>
        IPaymentAgreementRecord PaymentAgreementRecordI { get; set; }

        /// <summary>
        /// The TotalsRecord Access Object.
        /// </summary>
        ITotalsRecordDao TotalsRecordI { get; set; }

        /// <summary>
        /// The FamilyEdit Records Access Object.
        /// </summary>
        IFamilyEditDao FamilyEditI { get; set; }

        /// <summary>
        /// The AgingRecord Access Object.
        /// </summary>
        IAgingRecordDao AgingRecordDaoI { get; set; }

        /// <summary>
        /// The InsuredRecord Access Object.
        /// </summary>
        IInsuredRecordDao InsuredRecordDaoI { get; set; }

        /// <summary>
        /// The AddressRecord Access Object.
        /// </summary>
        IAddressRecDao AddressRecDaoI { get; set; }

        /// <summary>
        /// The PatAlert Link Record Access Object.
        /// </summary>
        IPatAlertLinkDao PatAlertLinkDaoI { get; set; }

        /// <summary>
        /// The PatientAlertsRecord Access Object.
        /// </summary>
        IPatientAlertsRecordDao PatientAlertsRecordDaoI { get; set; }

        /// <summary>
        /// The EntityLink Record Access Object.
        /// </summary>
        IEntityLinkRecordDao EntityLinkRecordDaoI { get; set; }

        /// <summary>
        /// The WebPatientRec Access Object.
        /// </summary>
        IWebPatientRecDao WebPatientRecDaoI { get; set; }

        /// <summary>
        /// The PatientAlertNoteRec Record Access Object.
        /// </summary>
        IPatientAlertNoteRecordDao PatientAlertNoteRecordDaoI { get; set; }

        /// <summary>
        /// The PaymentAgreementNotesRec Access Object.
        /// </summary>
        IPaymentAgreementNotesRecDao PaymentAgreementNotesRecDaoI { get; set; }

        /// <summary>
        /// The GuarantorNote Record Access Object.
        /// </summary>
        IGuarNoteRecordDao GuarNoteRecordDaoI { get; set; }

        /// <summary>
        /// The AdjustmentNote Record Access Object.
        /// </summary>
        IAdjustmentNoteRecordDao AdjustmentNoteRecordDaoI { get; set; }

        /// <summary>
        /// The GenericNote Record Access Object.
        /// </summary>
        IGenericNoteRecordDao GenericNoteRecordDaoI { get; set; }

        /// <summary>
        /// The RecallPending Record Access Object.
        /// </summary>
        IRecallPendingDao RecallPendingDaoI { get; set; }

        /// <summary>
        /// The Patient Record Access Object.
        /// </summary>
        IPatientRecDao PatientRecDaoI { get; set; }

        /// <summary>
        /// The PayPlanRecord Record Access Object.
        /// </summary>
        PayPlanRecordDao PayPlanRecordDaoI { get; set; }

        /// <summary>
        /// The HistPat Record Access Object.
        /// </summary>
        IHistPatRecordDao HistPatRecordDaoI { get; set; }

        /// <summary>
        /// The CreditCardToken Access Object
        /// </summary>
        ICreditCardTokenDao CreditCardTokenDaoI { get; set; }

        /// <summary>
        /// The AccoutSubmissions Access Object
        /// </summary>
        IAccountSubmissionsDao AccountSubmissionsDaoI { get; set; }

        /// <summary>
        /// The OnlinePaymentQueue Access Object
        /// </summary>
	    IOnlinePaymentQueueDao OnlinePaymentQueueDaoI { get; set; }

	    /// <summary>
	    /// The Options Providers Service Access Object
	    /// </summary>
	    IOptionsProviderService OptionsProviderServiceI { get; set; }

	    #endregion

        /// <summary>
        /// All the Access Objects start out blank and until they are instantiated, attempts to 
        /// access any of the Data Access Methods on that DAO will throw an Exception.
        /// </summary>
        /// <param name="today">The subject's today date.</param>
        void CreateAllDataAccess(DateTime today);
        }
    }
