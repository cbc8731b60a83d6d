namespace Report.Common.Services
{
    public interface IPracticeService
    {
        /// <summary>
        /// Gets a practice fiscal month
        /// </summary>
        short GetFiscalMonth();
    }
}
