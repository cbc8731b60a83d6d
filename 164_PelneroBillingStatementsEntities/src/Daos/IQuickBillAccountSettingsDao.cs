/*
 * Declares loading, saving and removing QuickBillSettings, with removal keyed by an IDataId.
 */
using Brivino.Core.Entities;

namespace Pelnero.BillingStatements.Entities.Daos {
	public interface IQuickBillAccountSettingsDao {
		QuickBillSettings Load();
		void Save(QuickBillSettings quickBillSettings);
		void Remove(IDataId dataId);
	}
}
