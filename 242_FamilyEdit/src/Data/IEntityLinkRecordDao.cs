using System.Collections.Generic;
using Rallato.Persist.Common;

namespace FamilyEdit.Data
{

	/// <summary>
	/// Keeps linked tables and offsetting adjustments in line with guarantor changes.
	/// </summary>
	public interface IEntityLinkRecordDao
	{
		/// <summary>
		/// This method will update the Appt and Claimreceiver tables with eh new guarantor to keep referential 
		/// integrity in the database
		/// </summary>
		/// <param name="patId"></param>
		/// <param name="oldGuarId"></param>
		/// <param name="newGuardId"></param>
		/// <param name="con"></param>
		void CopyContactToNewFamily(int patId, int oldGuarId, int newGuardId, IConnection con);

		/// <summary>
		/// Method that will add an offsetting adjustment to the database as well as create a SplitAdjustment base on the specific
		/// adjustmentId that was placed in the Ledger.
		/// </summary>
		/// <param name="itemId"></param>
		/// <param name="entityId"></param>
		void AddOffsettingAdjustment(int itemId, int entityId, IConnection con);

		/// <summary>
		/// This method will take the adjId from the Edit to Edit wizard and build a list of the entity ids contained within.
		/// </summary>
		/// <param name="adjId">The Adjustment Id for the current Adjustment</param>
		/// <returns>A list of type int that is all the entity ids</returns>
		List<int> GetCurrentEntityLinks(int adjId);

		/// <summary>
		/// Checks to see if the offsetting adjustment was created by family edit
		/// </summary>
		/// <param name="adjId">The adjustment id</param>
		/// <returns>true if its a family edit offsetting adjustment, false if not</returns>
		bool WasOffsettingAdjustmentFamilyEdit(int adjId);
		}

	}
