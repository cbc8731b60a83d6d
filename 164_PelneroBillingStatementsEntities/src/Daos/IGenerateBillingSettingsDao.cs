/*
 * Declares reads of two generation settings: the show-promos flag and the direct print option.
 */
using Rallato.PORep.Ledger;

namespace Pelnero.BillingStatements.Entities.Daos
{
	public interface IGenerateBillingSettingsDao {
		bool GetShowPromosSetting();
		EDirectPrintOption GetDirectPrintOption();
	}
}
