/*
 * A theme flag that chooses whether procedure dates are used for transactions.
 */
using Rallato.Common.Interfaces.Settings;


namespace Report.Common.Services
{
    public interface ITransactionsByAwareTheme : IThemeEngineTheme, ITheme
    {
        bool UseProcedureDate { get; set; }
    }
}
