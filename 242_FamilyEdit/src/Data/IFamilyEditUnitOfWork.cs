using Rallato.Common.Repository;
using System;
using System.Collections.Generic;
using FamilyEdit.Interfaces;
using Rallato.Common;
using Rallato.Common.Financial;
using Rallato.Persist.Common;

namespace FamilyEdit.Data
{
	/// <summary>
	/// This is the interface definition to a UnitOfWork object.  For Family Edit, this first UnitOfWork object will contain all the data access objects
	/// for the FamilyEdit module and function as a trasaction boundary for all the database queries and transactions.  This Domain specific UnitOfWork
	/// will access two more generic UnitsOfWork which are Frame Work classes specific to querying and perform database transactions in a few different
	/// ways.  One is called the existing UnitOfWork and the other is the new Unit of Work.  There will be one connection held in this class.
	/// </summary>
	public interface IFamilyEditUnitOfWork : IUnitOfWork
	{

#region Properties

		/// <summary>
		/// Get all members of Family 1 that are relevant to the processing of the Family Edit Module.
		/// </summary>
		IEnumerable<IPatientInfoDao> Family1InfoList { get; }

		/// <summary>
		/// Get all members of Family 2 that are relevant to the processing of the Family Edit Module.
		/// </summary>
		IEnumerable<IPatientInfoDao> Family2InfoList { get; }

		/// <summary>
		/// Gets/Sets the patient tile data of Family 1.
		/// </summary>
		List<IPatientTileEllenia> Family1Mod { get; set; }

		/// <summary>
		/// Gets/Sets the patient tile data of Family 2.
		/// </summary>
		List<IPatientTileEllenia> Family2Mod { get; set; }

		/// <summary>
		/// Gets all of the Family Edit Warning Records.
		/// </summary>
		IFamilyEditWarningDao FamilyEditWarningDao { get; }

		/// <summary>
		/// This function takes the list of sorted(possibly) and filters out the Family Info that is defined by the List of Information that was 
		/// saved before.  The User has made some changes and all of those changes will be contained within a new List<IPatientInfoDao>
		/// </summary>
		/// <param name="guarId"></param>
		void FillFamily1PatientInfoList(int guarId);

		/// <summary>
		/// This function takes the list of sorted(possibly) and filters out the Family Info that is defined by the List of Information that was 
		/// saved before.  The User has made some changes and all of those changes will be contained within a new List<IPatientInfoDao>
		/// </summary>
		/// <param name="guarId"></param>
		void FillFamily2PatientInfoList(int guarId);

		/// <summary>
		/// The holder class that represents information from the database
		/// </summary>
	    void FillPatientInfoList(List<IPatientInfoDao> infoList, int guarId, IConnection con);


		/// <summary>
		/// Gets the family balance made of the procedure log records of the family.
		/// </summary>
		IFamilyBalance FamilyProcLogRecords { get; }

		/// <summary>
		/// Get/Set the current TotalsRec access object
		/// </summary>
		ITotalsRecordDao TotalsRecord { get; set; }

		/// <summary>
		/// Get the current adjustment record access object.
		/// </summary>
		IAdjustmentRecDao AdjustmentRec { get; }

		/// <summary>
		/// Get the Insured Record.
		/// </summary>
		IInsuredRecordDao InsuredRecordDao { get;  }

		/// <summary>
		/// Get the AgingRecordDao.  
		/// </summary>
		IAgingRecordDao AgingRecord { get; }

		/// <summary>
		/// The Address Record contains information that relates to one of the next *three* addresses that can appear on a clinical invoice
		/// on the BILLING tab
		/// </summary>
		IAddressRecDao AddressRecord { get; }

		/// <summary>
		/// The get the data access object for the fields in the *PatientAlertLinks* table.
		/// </summary>
		IPatAlertLinkDao PatAlertLinkDao { get;  }

		/// <summary>
		/// The PatientAlerts tables contains the fields that relate to the patient alerts that pertain to the various tabs of a single patient.
		/// This will retrieve the data access object that pertains to this table's data.
		/// </summary>
		IPatientAlertsRecordDao PatientAlertsRecordDao { get; }

		/// <summary>
		/// The EntityLinkRecord has information that is common between the PL table and the PatID/GuarID fields within other tables
		/// (Imgcat, Prscrpts, MiscItem, Consent). 
		/// </summary>
		IEntityLinkRecordDao EntityLinkRecordDao { get; }

		/// <summary>
		/// The Web Patient Rec is a bort of security for the Guarantor and the PatientIds of login usernames and passwords.  If ehre are
		/// no PatIds in the table, then those patients are free to log into the web as a single patient with their own credentials
		/// </summary>
		IWebPatientRecDao WebPatientRecDao { get; }

		#endregion

		/// <summary>
		/// This function tests to see if there exists any SIs for this guarId of which, that SI has a provider assignment.
		/// </summary>
		/// <returns>True if the Family 1 has more than 1 Provider Assignment.</returns>
		bool HasSharedInsurance();

		/// <summary>
		/// This method is a helper method to determine whether a patient id has a web patient login for the guarantor.
		/// </summary>
		/// <returns></returns>
		bool HasWebPatientLogin(int PatId, int GuarId);
 
		/// <summary>
		/// Returns Right away if there is an existing guarantor rec that satisfies the passed in gurantor id.  It uses the PAT table
		/// as the holder of the information of the Guar Id.  The argument to the *this.Connection* property is "(Guarantor.PatId = @GuarId AND Guarantor.GuarId = @GuarId)"
		/// </summary>
		/// <returns>true if there is a PaymentAgreement.</returns>
		bool HasPaymentAgreement(int guarId);

		/// <summary>
		/// This method determines if the GuarNote table contains a note for the guar id passed in.
		/// </summary>
		bool HasGuarNote { get; }

		/// <summary>
		/// This method determines if the GenericNote table contains a note tat satisfies the case that the note is a
		/// BillingStatement note.  That condition is contained within the On clause of the method,
		/// which is "DxXL_Note.[Guarantor Id] = @GuarId AND DxXL_Note.[Note Type] = 3" where GuarId is a method argument 
		/// </summary>
		bool HasBillingStatementNote { get; }

		/// <summary>
		/// Is the balance in Family 1 moving to the new family.
		/// </summary>
		bool MoveFamily1BalanceToNewFamily { get; set; }

		/// <summary>
		/// Is the balance in Family 2 moving to the new family.
		/// </summary>
		bool MoveFamily2BalanceToNewFamily { get; set; }

		/// <summary>
		/// Gets or creates the IPatientRecDao that represents the patient record as defined in the  and accessed from the PT table.
		/// </summary>
		IPatientRecDao GetNewPatientRecord(int patId, IConnection con);

		/// <summary>
		/// Patient Account History Record Access Object.
		/// </summary>
		IHistPatRecordDao HistPatRecordDao { get; }

		/// <summary>
		/// This access object is used when someone in a Family 1 member has a note attached to them that they wish to merge with another family.  
		/// </summary>
		IPatientAlertNoteRecordDao PatientAlertNoteRecordDao { get; }

		/// <summary>
		/// Gets the PaymentAgreementNotesRec dao records.
		/// </summary>
		IPaymentAgreementNotesRecDao PaymentAgreementNotesRecDao { get; }

		/// <summary>
		/// Gets the GuarantorRec dao records 
		/// </summary>
		IGuarNoteRecordDao GuarNoteRecordDao { get; }

		/// <summary>
		/// Gets the GenericNoteRecord dao records.
		/// </summary>
		IGenericNoteRecordDao GenericNoteRecordDao { get; }

		/// <summary>
		/// Gets the AdjustmentNoteRecord dao records.
		/// </summary>
		IAdjustmentNoteRecordDao AdjustmentNoteRecordDao { get; }

		/// <summary>
		/// Gets the NOTES table payment plan records.
		/// </summary>
		IPayPlanRecordDao PayPlanRecordDao { get; }

		/// <summary>
		/// An IEnumerable<IPatientClaimData> of all claims associated with members of the family.
		/// </summary>
		IEnumerable<IPatientClaimRecord> AllPatientClaimRecords { get; }

		/// <summary>
		/// This function will populate the list of data *IPatientClaimData* from the given patient id
		/// </summary>
		/// <param name="patId">The family member to load the ClaimData</param>
		/// <param name="con">The connection optional</param>
		void LoadPatientClaims(int patId, IConnection con = null);

		/// <summary>
		/// This function will clear the ClaimRecords.  The ClaimRecords need to be cleared because there are occassions where the state
		/// of the edit family process goes back to an earlier state
		/// </summary>
		void ClearAllPatientClaimRecords();

		/// <summary>
		/// Work around function for DAO model and the P.O. (Patient Ob ject) and given the pat id this function will give the correct pat id info.
		/// </summary>
		/// <param name="patId"></param>
		/// <returns></returns>
		IPatientInfoDao LoadPatientInfo(int patId);

		/// <summary>
		/// This function will cull the provider id from the currently loaded patient object.
		/// </summary>
		/// <returns>empty string if the *procLogRecord* object is null or the Provider Id</returns>
		string GetLoadedPatientProvId();

		/// <summary>
		/// Method that builds a new RecallPending record.
		/// </summary>
		IRecallPendingDao RecallPendingDao { get; }

		/// <summary>
		/// Gets the Connection instance for the UnitOfWork.
		/// </summary>
		IConnection Connection { get; }

		/// <summary>
		/// Gets the payment Agreement of the Family
		/// </summary>
		/// <returns></returns>
		IPaymentAgreementRecord PaymentAgreementRecord(int guarId, IConnection con);

		/// <summary>
		/// This method sees if a Family has a balance forward prduced as opposed to loaded.
		/// </summary>
		IProcLogRecFamEdit LoadBalanceForwardRec(int guarId);

		/// <summary>
		/// This method sees if a family has an initial balance transaction produced as opposed to loaded
		/// </summary>
		IProcLogRecFamEdit LoadInitialBalanceRec(int guarId);

		/// <summary>
		/// This method returns all the Provider Definitions and Adjustment Definitions
		/// </summary>
		/// <returns>A list of the transfer object FullDataDef</returns>
		List<IFullDefDto> GetPayAndAdjDef();

		/// <summary>
		/// Gets/Sets the Options Provider Service.
		/// </summary>
		IOptionsProviderService OptionsProviderService { get; set; }

		/// <summary>
		/// Gets the present operating date that is defined in the view model.
		/// </summary>
		DateTime Today { get; }

		/// <summary>
		/// Closes the single connection held by the unit of work. The DAO calls above take
		/// Connection, so no work should follow this call.
		/// </summary>
		void CloseConnection();

		/// <summary>
		/// Updates the credit card tokens.  Actually updates the CGCreditCardToken bank  with the guar id being updated with the new credit card token
		/// id that existed first
		/// </summary>
		/// <param name="guarId">The current old guarantor id</param>
		/// <param name="destinationGuaratorId">The new guarantor id</param>
		bool UpdateCreditCardTokenGuarId(int guarId, int destinationGuaratorId);

		/// <summary>
		/// Updates the Account Submissions table with the new guarantor id
		/// </summary>
		bool UpdateAccountSubmissions(int newGuaratorId, int oldGuarantorId);

		/// <summary>
		/// Updates the OnlinePaymentQueue Table with the new GuarId.
		/// </summary>
		/// <param name="newGuarId">The new GuarId</param>
		/// <param name="oldGuarId">The old GuarId</param>
		/// <returns></returns>
		bool UpdateOnlinePaymentQueue(int newGuarId, int oldGuarId);
		}
	}
