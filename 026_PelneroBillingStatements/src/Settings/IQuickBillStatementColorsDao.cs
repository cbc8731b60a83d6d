/*
 * Supplies the available statement colors as an array of strings.
 */
using Pelnero.BillingStatements.Entities;

namespace Pelnero.BillingStatements.Settings
{
    public interface IQuickBillStatementColorsDao
    {
        string[] GetColors();
    }
}
