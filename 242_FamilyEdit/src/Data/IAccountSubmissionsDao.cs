using Rallato.Persist.Common;

namespace FamilyEdit.Data
{
	/// <summary>
	/// Moves AccountSubmissions rows from one guarantor id to another.
	/// </summary>
	public interface IAccountSubmissionsDao
	{

		/// <summary>
		/// Updates the AccountSubmissions table with the new GuarId
		/// </summary>
		/// <param name="newGuaratorId"></param>
		/// <param name="oldGuarId"></param>
		/// <param name="con">This should be a transaction</param>
		/// <returns></returns>
		bool UpdateAccoutSubmissionsGuarId(int newGuaratorId, int oldGuarId, IConnection con);
		}
	}
