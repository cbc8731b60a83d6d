/*
 * Repository for billing types: it passes the connection to PersistentBaseRepository and supplies
 * only the conversion, which wraps each DefBillingTypeRecord in a new BillingType.
 */
using System;
using Rallato.PORep.Misc;
using ProviderCreditBalancesManager.Models;
using Rallato.POAssist.Repository;
using Rallato.Persist.Common;
using Rallato.POAssist;

namespace ProviderCreditBalancesManager.Data
{
    public class BillingTypeRepository : PersistentBaseRepository<BillingType, DefBillingTypeRecord>
    {
        public BillingTypeRepository(IConnection connection)
            : base(connection) { }

        protected override BillingType Convert(DefBillingTypeRecord persistentObject)
        {
            return new BillingType(persistentObject);
        }
    }
}
