/*
 * Moves a guarantor's last billing date forward, writing the aging record only when the new date
 * is later, so an older date never overwrites it.
 */
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Finance;
using Rallato.PORep.Finance;
using System;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    public class AgingDao : IAgingDao
    {
        public void UpdateBillingDateIfNewer(int guarId, DateTime newBillingDate, IConnection connection)
        {
            var agingRecord = new AgingRecord(guarId);

            // Equal dates also skip the update.
            if (newBillingDate > agingRecord.LastBillingDate)
            {
                agingRecord.LastBillingDate = newBillingDate;
                agingRecord.Update(connection);
            }
        }
    }
}
