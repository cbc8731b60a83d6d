using System.Collections.Generic;
using Rallato.Common.Patient;
using FamilyEdit.Business;
using EPatientEditFlavor = Rallato.Common.Patient.EPatientEditFlavor;

namespace FamilyEdit.Data
{

	/// <summary>
	/// Pre-edit checks run per patient before members are moved.
	/// </summary>
	public interface IFamilyEditWarningDao
	{
		/// <summary>
		/// Checks to see if a patient in InsuredRecord has any claims in PatientClaimRecord that do not have a
		/// payment amount. -L
		/// </summary>
		/// <param name="editFlavor">When doing a move family balance this warning can be ignored</param>
		/// <param name="patId">the Patient Id to check claims for</param>
		/// <returns>A Enumeration of EPendingLedgerItems which is a value of No Claims, Pending Claims or Unknown</returns>
		EPendingLedgerItems HasUnPaidClaim(EPatientEditFlavor editFlavor, int patId);

		/// <summary>
		/// Checks to see if a patient in InsuredRecord has any claims in PatientClaimRecord that do not have a
		/// payment amount. -L
		/// </summary>
		/// <param name="editFlavor">When doing a move family balance this warning can be ignored</param>
		/// <param name="patId">the Patient Id to check claims for</param>
		/// <returns>A Enumeration of EPendingLedgerItems which is a value of No Claims, Pending Claims or Unknown</returns>
		EPendingLedgerItems PendingPatLedgerItems(EPatientEditFlavor editFlavor, int patId, int guarId);

		/// <summary>
		/// Determines whether a patient has insurance. This is not easy along the chain of objects, because the IPatientInfoDao object
		/// is in its element here -- a DAO object with its primary function of querying the database and returning the data into a file 
		/// that can be instantiated.
		/// </summary>
		/// <param name="patId">Patient Id argument to determine the outcome of the result.</param>
		/// <returns></returns>
		bool HasInsurance(int patId);
	
		/// <summary>
		/// Creates a list of Patient Ids that qualify as insured because of the tests in the query.
		/// </summary>
		/// <param name="patId"></param>
		/// <returns></returns>
		List<int> GetInsuredIds(int patId);
		}
	}
