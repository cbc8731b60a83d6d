/*
 * Runs a header builder's title, options and date steps in that order, then returns the builder's
 * HeaderData.
 */
using Rallato.Common.Repository;
using Report.Common.Models;

namespace Report.Common.ReportBase
{
    public class ReportHeaderDirector
    {
        private readonly IUnitOfWork _unitOfWork;

        public ReportHeaderDirector(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public virtual HeaderData Construct(IReportHeaderBuilder builder)
        {
            builder.BuildTitleSection();
            // Only the options step is given the unit of work.
            builder.BuildOptionsSection(_unitOfWork);
            builder.BuildDateSection();

            return builder.GetResult();
        }
    }
}
