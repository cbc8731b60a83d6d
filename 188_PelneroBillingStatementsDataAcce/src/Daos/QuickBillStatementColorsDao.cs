using System.IO;
using System.Linq;
using Pelnero.BillingStatements.Settings;
using Rallato.Shared.Nondb;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    /// <summary>
    /// The statement colours that QuickBill offers: [STATEMENT] Colors of QuickBill.txt beside the exes
    /// (the file that names the QuickBill service), comma separated; "White" (the account's default) when unset.
    /// </summary>
    public class QuickBillStatementColorsDao : IQuickBillStatementColorsDao
    {
        public string[] GetColors()
        {
            var path = Path.Combine(RegFuncs.GetPelneroExePath(), "QuickBill.txt");
            return RegFuncs.GetIniString("STATEMENT", "Colors", "White", path)
                .Split(',').Select(c => c.Trim()).Where(c => c.Length > 0).ToArray();
        }
    }
}
