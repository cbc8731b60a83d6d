/*
 * Extends the base audit view model with category selection for the standard report: an
 * all-categories flag, the chosen categories and the provider that lists them.
 */
namespace Rallato.Office.API.AuditReport
{
    using System.Collections.Generic;
    using Rallato.Common.Controls.Core;
    using Rallato.Common.RecurringTasks;
    using Rallato.Controls.Core.List;
    using Rallato.LegacyReports.Data;

    public interface IStandardAuditReportViewModel :
        IBaseAuditReportViewModel,
        ISpecificDateOrRangeData {
            bool AllCategoriesChecked { get; set; }
            List<EAuditCategory> SelectedAuditCategories { get; set; }
            ISimpleListDataProvider AuditSourceProvider {get;}
    }
}
