/*
 * A report with a title, template text and generated output.
 */
using Report.Common.Models;


namespace Report.Common.ReportBase
{
    public interface IReport
    {
        string Title { get; }

        string GetTemplate();

        object Generate();
    }
}
