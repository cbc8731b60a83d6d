/*
 * Holds constants shared by the query builders: SPECIAL_ADJ is the surfm value of an offsetting
 * adjustment, and Order lists proclogorder values.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Entities.Requests;
namespace Pelnero.BillingStatements.DataAccess.Daos
{
    public partial class BillingStatementsDao : IBillingStatementsDao
    {
        private const int SPECIAL_ADJ = 1;

        private enum Order
        {
            BalanceForward = 0,
            InitialBalance = 1
        }
    }
}
