/*
 * Declares looking up the dunning message text for a DunningType and checking whether one exists,
 * each also available on a caller-supplied connection.
 */
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements.Entities.Daos {
	public interface IDunningMessageDao {
		bool DunningMessageExists(DunningType dunningType);
		bool DunningMessageExists(DunningType dunningType, IConnection connection);
		string LoadDunningMessage(DunningType dunningType);
		string LoadDunningMessage(DunningType dunningType, IConnection connection);
	}
}
