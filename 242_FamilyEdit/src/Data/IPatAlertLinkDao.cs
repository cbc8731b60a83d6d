/*
 * Data-access contract for alert link rows that tie an AlertuId to a guarantor and patient, with
 * update, delete and a load returning the links for one AlertuId.
 */
using System.Collections.Generic;
using Rallato.Persist.Common;

namespace FamilyEdit.Data
{
	public interface IPatAlertLinkDao
	{
		#region Properties

		/// <summary>
		/// AlertuId
		/// </summary>
		int AlertuId { get; set; }

		/// <summary>
		/// GuarId
		/// </summary>
		int GuarId { get; set; }

		/// <summary>
		/// PatId
		/// </summary>
		int PatId { get; set; }
		#endregion

		#region Functions

		void UpdateRecord(IConnection con);

		void Delete(IConnection con);

		List<IPatAlertLinkDao> LoadPatientAlertLinkRecords(int AlertuId);
		#endregion
		}
	}
