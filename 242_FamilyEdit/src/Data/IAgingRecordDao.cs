using System;
using Rallato.Persist.Common;
using Rallato.Common.Api.Guarantors;

namespace FamilyEdit.Data
{

	/// <summary>
	/// The aging row for one guarantor. The four amount buckets are what
	/// ProviderAgingTotals.SetWithAgingRec reads, shifted by one slot.
	/// </summary>
	public interface IAgingRecordDao
	{
		#region Properties
		/// <summary>
		/// The dollar amount to 31 days for the Aging Record.
		/// </summary>
		decimal Aging0to30 { get; set; }

		/// <summary>
		/// The dollar amount to 31-60 days for the Aging Record.
		/// </summary>
		decimal Aging31to60 { get; set; }

		/// <summary>
		/// The amount for the Aged Ledger for 61-90 days
		/// </summary>
		decimal Aging61to90 { get; set; }

		/// <summary>
		/// The amount for the Aged Ledger for Ageing records older than 90 days.
		/// </summary>
		decimal Aging91plus { get; set; }

		/// <summary>
		/// The Guarantor Id that the Aging Record is associated with.
		/// </summary>
		int GuarantorId { get; set; }

		/// <summary>
		/// The AGRB.H_BillingType
		/// </summary>
		byte BillingType { get; set; }

		/// <summary>
		/// The AGRB.H_AgingDate
		/// </summary>
		DateTime AgingDate { get; set; }

		/// <summary>
		/// The AGRB.H_LastBillDate
		/// </summary>
		DateTime LastBillingDate { get; set; }

		/// <summary>
		/// The AGRB.H_Pay_Last
		/// </summary>
		decimal LastPayAmount { get; set; }

		/// <summary>
		/// The AGRB.H_Pay_LastDate
		/// </summary>
		DateTime LastPayDate { get; set; }

		/// <summary>
		/// The AGRB.H_InsPay_Last
		/// </summary>
		decimal LastInsPayAmount { get; set; }

		/// <summary>
		/// the AGRB.H_InsPay_LastDate
		/// </summary>
		DateTime LastInsPayDate { get; set; }

		#endregion

		#region Module Methods
		/// <summary>
		/// Find the AGRB dao for the passed in guarantor id guarId 
		/// </summary>
		/// <param name="guarId"></param>
		/// <param name="con"></param>
		/// <returns></returns>
		IAgingRecordDao LoadAgingRec(int guarId, IConnection con);

		/// <summary>
		/// Create a default AGRB access object.
		/// </summary>
		void GetNewAgingRec();

		/// <summary>
		/// Update an AGRB record based on what's in the AGRB access object.
		/// </summary>
		/// <param name="con"></param>
		void UpdateRecord(IConnection con);

		/// <summary>
		/// Insert's an AGRB record based on what's located in the access object.
		/// </summary>
		/// <param name="con"></param>
		/// <returns></returns>
		bool InsertRecord(IConnection con);

		/// <summary>
		/// This will delete the AGRB record associated with the access object that has been loaded.
		/// </summary>
		/// <param name="con"></param>
		void DeleteRecord(IConnection con);

		/// <summary>
		/// Clone the subject of the AGRB table.
		/// </summary>
		/// <returns></returns>
		IAgingRecordDao Clone();

		#endregion
		}
	}
