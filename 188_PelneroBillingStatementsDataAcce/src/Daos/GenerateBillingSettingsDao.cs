/*
 * Supplies two billing settings: whether promos are shown, true only when the
 * GENERAL/eServicesPromo integer setting equals 1 (1 is passed as the default), and the ledger's
 * direct print option for billing statements.
 */
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.PORep.Ledger;
using Rallato.Shared.Nondb;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    public class GenerateBillingSettingsDao : IGenerateBillingSettingsDao
    {
        public bool GetShowPromosSetting()
        {
            const uint showBillingPromosDefault = 1;
            return RegFuncs.GetAppSettingsInt("GENERAL", "eServicesPromo", showBillingPromosDefault) == 1;
        }

        public EDirectPrintOption GetDirectPrintOption()
        {
            return new LedgerDirectProcessingOptions().BillingStatementPrint;
        }
    }
}
