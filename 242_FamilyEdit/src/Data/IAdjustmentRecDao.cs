using System;
using System.Collections.Generic;
using Rallato.Common;
using Rallato.Common.Adjustment;
using Rallato.Persist.Common;

namespace FamilyEdit.Data {

	/// <summary>
	/// One adjustment ledger row, keyed by AdjustmentId and tied to a guarantor, a patient and a
	/// provider.
	/// </summary>
	public interface IAdjustmentRecDao
	{
		#region Properties
		/// <summary>
		/// Gets/Sets the Adjustment Class for the current *IAdjustmentRecDao* Access Object subject.
		/// </summary>
		byte AdjustmentClass { get; set; }

		/// <summary>
		/// Gets/Sets the Adjustment Date for the current *IAdjustmentRecDao* Access Object subject.
		/// </summary>
		DateTime AdjustmentDate { get; set; }

		/// <summary>
		/// Gets/Sets the Adjustment Id for the current *IAdjustmentRecDao* Access Object subject.
		/// </summary>
		int AdjustmentId { get; set; }

		/// <summary>
		/// Gets/Sets the Adjustment Order for the current *IAdjustmentRecDao* Access Object subject.
		/// </summary>
		byte AdjustmentOrder { get; set; }

		/// <summary>
		/// Gets/Sets the Amount for the current *IAdjustmentRecDao* Access Object subject.
		/// </summary>
		decimal Amt { get; set; }

		/// <summary>
		/// Gets/Sets the Create Date for the current *IAdjustmentRecDao* Access Object subject.
		/// </summary>
		DateTime CreateDate { get; set; }

		/// <summary>
		/// Gets/Sets the Guarantor Id for the current *IAdjustmentRecDao* Access Object subject.
		/// </summary>
		int GuarId { get; set; }

		/// <summary>
		/// Gets/Sets the History Data for the current *IAdjustmentRecDao* Access Object subject.
		/// </summary>
		bool History { get; set; }

		/// <summary>
		/// Gets/Sets the Offsetting Adjustment flag for the current *IAdjustmentRecDao* Access Object subject.
		/// </summary>
		byte OffsettingAdjustment { get; set; }

		/// <summary>
		/// Gets/Sets the Patient Id for the current *IAdjustmentRecDao* Access Object subject.
		/// </summary>
		int PatId { get; set; }

		/// <summary>
		/// Gets/Sets Provider Id for the current *IAdjustmentRecDao* Access Object subject.
		/// </summary>
		string ProvId { get; set; }

		#endregion

		#region Module Methods
		/// <summary>
		/// Inserts the current adjustment record into the Ledger as an Adjustment.
		/// </summary>
		/// <param name="con"></param>
		void Insert(IConnection con);

		/// <summary>
		/// Front-End to action, *CreateNewData*.
		/// </summary>
		/// <returns></returns>
		IAdjustmentRecDao NewAdjustmentRecord();

		/// <summary>
		/// Updates the AdjustmentRec to the database
		/// </summary>
		/// <param name="con"></param>
		void UpdateRecord(IConnection con);

		/// <summary>
		/// This method will retrieve the records by the Guarantor ID
		/// </summary>
		/// <param name="guarId">The member of type int</param>
		/// <param name="con">An open IConnection object used to access the database</param>
		List<IAdjustmentRecDao> GetByGuarId(int guarId, IConnection con);

		/// <summary>
		/// Get the Adjustment records based on a List of Adjustment Ids, passed as an argument.
		/// </summary>
		List<IAdjustmentRecDao> GetByAdjustmentIdList(List<int> adjustmentIdList, IConnection con = null);

		#endregion

	}
}
