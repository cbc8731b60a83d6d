/*
 * Holds two overridable Ninject module slots, one for reports and one for filters.
 */
using Ninject.Modules;

namespace Report.Common.ReportBase
{
    public class BaseNinjectReportMain
    {
        protected virtual INinjectModule ReportModule { get; set; }

        protected virtual INinjectModule FilterModule { get; set; }
    }
}
