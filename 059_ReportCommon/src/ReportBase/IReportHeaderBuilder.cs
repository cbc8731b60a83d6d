/*
 * The Build methods fill the header's sections, and GetResult returns the assembled HeaderData.
 */
using Rallato.Common.Repository;
using Report.Common.Models;


namespace Report.Common.ReportBase
{
    public interface IReportHeaderBuilder
    {
        void BuildOptionsSection(IUnitOfWork unitOfWork);

        void BuildDateSection();

        void BuildTitleSection();

        HeaderData GetResult();
    }
}
