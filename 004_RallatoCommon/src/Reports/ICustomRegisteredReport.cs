/*
 * Registered report that prints its data or previews it docked into a given control.
 */
using System.Windows.Forms;

namespace Rallato.Common.Reports
{
    public interface ICustomRegisteredReport : IRegisteredReportTemplate
    {
        void PrintReport(object data);
        void PreviewReport(object data, Control controlToDockInto);
    }
}
