/*
 * Stores pass-through report text with two inserts through one BasicRallatoDao on the caller's
 * connection. First a completed, non-RTF reports record with an empty blob is inserted, and its
 * ReportId, read back from the record after the insert, becomes the Noteid of a notes record that
 * carries the text. A zero id marks a failed first insert and stops the second, so Create returns
 * false when either insert fails.
 */
using System;
using ClaimsApi.Business_Interfaces;
using Rallato.LegacyReports.Data;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.PORep;

namespace ClaimsApi.Dao.ClaimStatus
{
    public class PassThroughReportDao : IPassThroughReportDao
    {
        /// <summary>
        /// Note type written on each pass-through notes record so the text can be found with its
        /// report id.
        /// </summary>
        private readonly byte PASS_THROUGH_REPORT_TYPE = 50;

        public bool Create(string reportData, IConnection connection)
        {
            var dao = new BasicRallatoDao(connection);
            int reportId = CreateReportsRecord(dao);
            return CreateReportNote(reportId, reportData, dao);
        }

        private static int CreateReportsRecord(BasicRallatoDao dao)
        {
            ReportsRecord reportsRecord = new ReportsRecord()
            {
                Name = "NEICTran",
                Description = "eClaims Transmission Report(s)",
                Date = DateTime.Now,
                RStatus = EReportStatus.ReportCompleted,
                RType = EReportType.ReportNonRTF,
                DodaBlob = new byte[0],
            };

            if (!dao.Insert(reportsRecord))
            {
                return 0;
            }

            return reportsRecord.ReportId;
        }

        private bool CreateReportNote(int reportId, string reportData, BasicRallatoDao dao)
        {
            // Zero is the failure value from CreateReportsRecord, so no note is written for a
            // report that was not stored.
            if (reportId == 0)
            {
                return false;
            }

            FullNotesRecord fullNotesRecord = new FullNotesRecord
            {
                Notetype = PASS_THROUGH_REPORT_TYPE,
                Noteid = reportId,
                Notetext = reportData,
            };

            return dao.Insert<FullNotesRecord>(fullNotesRecord);
        }
    }
}
