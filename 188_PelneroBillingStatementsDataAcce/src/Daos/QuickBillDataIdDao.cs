using Pelnero.BillingStatements.Entities;
using Pelnero.Common.Entities;
using Brivino.Core.Entities;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    public class QuickBillDataIdDao : IDataIdDao
    {
        /// <summary>
        /// Get Account name from an implementation of a data Id
        /// </summary>
        /// <param name="dataId">An implementation of a data Id</param>
        /// <returns>Account name in the datasource</returns>
        public string GetAccountName(IDataId dataId)
        {
            // The cast throws InvalidCastException for any IDataId that is not a QuickBillDataId.
            var quickBillDataId = (QuickBillDataId) dataId;
            return quickBillDataId.AccountId;
        }
    }
}
