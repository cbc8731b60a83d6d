/*
 * Writes a report's status into admin.reports for one rptid, using {0:D} to write the status enum
 * as its number. The two-argument overload passes null, and in that case a new connection from
 * Manager runs the update.
 */
using Pelnero.BillingStatements.Entities.Daos;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Pelnero.BillingStatements.DataAccess.Daos
{
    public class ReportStatusDao : IReportStatusDao
    {
        public void Set(ReportStatus status, int recordId)
        {
            Set(status, recordId, null);
        }

        public void Set(ReportStatus status, int recordId, IConnection connectionParam)
        {
            var connection = connectionParam;
            if (connectionParam == null)
            {
                connection = new Manager().CreateConnection();
            }

            connection.ExecuteSQLScalarQuery(string.Format(
                "UPDATE admin.reports SET rptstatus = {0:D} WHERE rptid = {1}", status, recordId));
        }
    }
}
