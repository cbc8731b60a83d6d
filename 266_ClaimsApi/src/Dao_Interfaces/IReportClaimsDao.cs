/*
 * Declares a DAO that loads report claim records for a ReportClaimOptionEnums selection over a
 * given connection.
 */
using Rallato.Common.Claims;
using Rallato.Common.Reports;
using Rallato.Persist.Common;
using System.Collections.Generic;

namespace ClaimsApi.Dao_Interfaces
{
    public interface IReportClaimsDao
    {
        List<IReportClaimRecord> LoadIReportClaimRecords(ReportClaimOptionEnums claimTypeSelection, IConnection con);
    }
}
