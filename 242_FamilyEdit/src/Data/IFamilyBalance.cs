using System.Collections.Generic;
using Rallato.Persist.Common;

namespace FamilyEdit.Data
{
	/// <summary>
	/// The ledger items of one family. ResetFamily must be called before reloading so items are not
	/// counted twice.
	/// </summary>
	public interface IFamilyBalance
	{
		/// <summary>
		/// This method will load the FamilyBalance object.  What is a loaded family balance?  FamilyBalance is a business object contained 
		/// within the IFamilyEditUnitOfWork object. 
		/// </summary>
		/// <param name="guarId"></param>
		/// <param name="con"></param>
		void LoadFamilyBalance(int guarId, IConnection con = null);

		/// <summary>
		/// A list of the IProcLogRecordFamEdit objects that are contained within the FamilyBalance business object.
		/// </summary>
		IEnumerable<IProcLogRecFamEdit> AllFamilyTransactions { get; }

		/// <summary>
		/// A list of the IProcLogRecordFamEdit objects that are contained within the FamilyBalance business object.  This is a
		/// list as opposed to a IEnumerable<>
		/// </summary>
		List<IProcLogRecFamEdit> AllFamilyLedgerItems { get; }

		/// <summary>
		/// The filtering of the data in the PL table that this function collets are:
		/// 1) All the Characteristics with chart status of "PlannedCompleted"
		/// 2) All the ProvAdjClass with chart status of "Completed"
		/// 3) All PatAdjClass with chart status "Completed" and in the OffeSettling = 0.
		/// 	It doesn't hurt anything because we never see those anyway on the FamilyAdjustmentList because they're offsetting in the database, but will still take the time to filter them out here
		/// 	and keep the balance correct.
		/// 4) All ProcClass with chart status of "Transaction" as long as it is HIstory = 0 and OffesetPriRem = 0 and Primary/Secondary Wo = 0
		/// 5) All ProcClass with chart status of "Referral" an ChargeDateSent year of 1753
		/// 
		/// These are then ordered by ServiceDate, ToothNum, Surface, ProcCode.DisplayOrder <--the Item flag.  
		/// 
		/// NOTE THAT THIS DOES NOT INCLUD pAYMENTS (proclass 2OR 3) OR REMITTANCE RECS.
		/// </summary>
		IEnumerable<IProcLogRecFamEdit> PatientTransactions(int guarId, int patId, IConnection con);		

		/// <summary>
		/// This will clear out the Family balance records so that they are not duplicated.
		/// </summary>
		void ResetFamily();

		/// <summary>
		/// Method to get only the completed transactions that are clean!?
		/// </summary>
		/// <param name="guarId"></param>
		/// <param name="con"></param>
		/// <returns></returns>
		List<IProcLogRecFamEdit> CompletedFamilyProcedures(int guarId, IConnection con);

		/// <summary>
		/// Gets all the File balance payments.
		/// </summary>
		/// <param name="guarId"></param>
		/// <param name="con"></param>
		/// <returns></returns>
		List<IProcLogRecFamEdit> AllFamilyPayments(int guarId, IConnection con);

		/// <summary>
		/// Gets or creates the IProcLogRecFamEdit object that represents the Balance forward for the family
		/// as defined in the PL table.
		/// </summary>
		IProcLogRecFamEdit BalanceForwardRec(int guarId, IConnection con);

		/// <summary>
		/// Gets or creates the IProcLogRecFamEdit object that represents the Initial balance for the family 
		/// as defined in the PL table.
		/// </summary>
		IProcLogRecFamEdit InitialBalanceRec(int guarId, IConnection con);

		/// <summary>
		/// Get the initial balance in the PL record for the purpose of creating a new family. 
		/// </summary>
		/// <returns></returns>
		decimal GetInitialBalanceRecord();
		}
	}
