/*
 * Reads the practice's fiscal month from the RallatoSysCache practice settings.
 */
using Rallato.POAssist;

namespace Report.Common.Services
{
    /// <inheritdoc />
    public class PracticeService : IPracticeService
    {
        /// <inheritdoc />
        public short GetFiscalMonth()
        {
            return RallatoSysCache.Practice.FiscalMonth;
        }
    }
}
