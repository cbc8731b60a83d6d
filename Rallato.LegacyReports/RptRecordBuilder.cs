using System;
using Rallato.Persist.Common;
using Rallato.PORep.Misc;
using Rallato.Shared.Legacy;

namespace Rallato.LegacyReports
{
    /// <summary>
    /// Builds one report request of the batch (admin.reports): the report's template name and description,
    /// its settings in the DODA record (or the totals record of the practice analysis), saved as a
    /// not-started row that the print module renders. A request that runs on the server is saved as
    /// scheduled for this station (status 7, station id in the high byte), as the scheduled reports load them.
    /// </summary>
    public class RptRecordBuilder
    {
        private const short NotStarted = 0;
        private const short Scheduled = 7;

        public ReportBasicRecord _reportRec;
        public StandardReport_DODA _dodaRec;
        public Totals_Doda_rec _totDodaRec;

        public RptRecordBuilder(string reportName, string description, bool runOnServer = false)
        {
            _reportRec = new ReportBasicRecord();
            _dodaRec = _reportRec.GetCopyOfDodaRec();
            byte stationId = LegacyFuncs.GetStationID(EStationIDType.StationIDForProgram);
            _reportRec.Rptname = reportName;
            _reportRec.Descript = description;
            _reportRec.Rptdate = DateTime.Today;
            _reportRec.Rptstatus = runOnServer ? (short)(Scheduled + (stationId << 8)) : NotStarted;
            _dodaRec.Test_Pattern = stationId;
            RunOnServer = runOnServer;
        }

        public bool RunOnServer { get; }

        /// <summary>
        /// Stores the request with its DODA record; the print module's window is told to look again.
        /// </summary>
        public bool SaveReportRecord(IConnection con = null)
        {
            _reportRec.SetDodaRec(_dodaRec);
            return Save(con);
        }

        /// <summary>
        /// Stores the request with its totals record (the practice analysis report).
        /// </summary>
        public bool SaveReportRecordTotals(IConnection con = null)
        {
            _reportRec.SetTotDodaRec(_totDodaRec);
            return Save(con);
        }

        private bool Save(IConnection con)
        {
            bool saved = _reportRec.Insert(con);
            if (saved && !RunOnServer)
                LegacyFuncs.RefreshLegacyWindow(Rallato.Common.EPelneroModule.PrintModule);
            return saved;
        }
    }
}
