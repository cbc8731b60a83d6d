using Rallato.Persist.Common;

namespace FamilyEdit.Data
{

	/// <summary>
	/// Moves queued online payments from the old guarantor id to the new one.
	/// </summary>
	public interface IOnlinePaymentQueueDao
	{
		/// <summary>
		/// Updates OnlinePaymentQueue table with the new guar id
		/// </summary>
		bool UpdateOnlinePaymentQueueGuarId(int newGuarId, int oldGuarId, IConnection connection);
		}
	}
