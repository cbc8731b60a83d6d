/*
 * Loads report claim records sorted by Rptid, either the scheduled ones for this station or all of
 * them depending on the selected option. LoadIReportClaimRecords opens the connection if it is
 * closed and closes it again afterwards, leaving a connection the caller already opened as it was.
 * Any failure while building the list is logged and rethrown as a new exception carrying the
 * original as its inner exception.
 */
using System.Collections.Generic;
using System.Linq;
using ClaimsApi.Dao_Interfaces;
using Rallato.Common.Claims;
using Rallato.Common.Reports;
using Rallato.PORep.Misc;
using Rallato.Persist.Common;
using Brivino.Logging;

namespace ClaimsApi.Dao
{
    public class ReportClaimsDao : IReportClaimsDao
    {
        private static readonly ILog log = Logging.MakeLogger<ReportClaimsDao>();
        
        public List<IReportClaimRecord> LoadIReportClaimRecords(ReportClaimOptionEnums claimTypeSelection, IConnection con)
        {
            // True only when this method opened the connection, so it closes just what it opened.
            bool reOpenConnectionWhenFinished = false;
            if(!con.IsConnectionOpen())
            {
                con.Open();
                reOpenConnectionWhenFinished = true;
            }

            List<IReportClaimRecord> claimRecordList = null;
            try
            {
                claimRecordList = BuildScheduledClaimRecords(claimTypeSelection, con);
            }
            catch (System.Exception ex)
            {
                log?.Error("Error Building Scheduled Claim Records List", ex);
                throw new System.Exception("Error Building Scheduled Claim Records List", ex);
            }
            finally
            {
                // Runs on success and on failure, so a connection opened here is closed even when
                // the build throws.
                if (reOpenConnectionWhenFinished)
                {
                    con.Close();
                }
            }
            return claimRecordList;
        }

        private List<IReportClaimRecord> BuildScheduledClaimRecords(ReportClaimOptionEnums claimTypeSelection, IConnection con)
        {
            List<IReportClaimRecord> claimRecordList = null;
            // The station id is used only by the scheduled query below.
            int stationId = Rallato.Shared.Legacy.LegacyFuncs.GetStationID(Rallato.Shared.Legacy.EStationIDType.StationIDForProgram);

            ReportClaimRecord reportScheduledClaimsRecord = new ReportClaimRecord();

            // The three SCHEDULED_ options load this station's scheduled records; every other
            // option loads all report claim records.
            if (claimTypeSelection == ReportClaimOptionEnums.SCHEDULED_AND_SENT_PRIMARY_INSURANCE_CLAIMS ||
                claimTypeSelection == ReportClaimOptionEnums.SCHEDULED_PRIMARY_INSURANCE_CLAIMS ||
                claimTypeSelection == ReportClaimOptionEnums.SCHEDULED_SECONDARY_INSURANCE_CLAIMS)
            {
                // Both branches sort by Rptid ascending, so the caller gets the same order
                // whichever source was used.
                claimRecordList = reportScheduledClaimsRecord
                    .LoadScheduledClaimRecords(stationId, con)
                    .OrderBy(x => x.Rptid).ToList();
            }
            else
            {
                claimRecordList = reportScheduledClaimsRecord
                .LoadAllClaimReportRecords(con).OrderBy(x => x.Rptid).ToList();
            }

            return claimRecordList;
        }
    }
}
