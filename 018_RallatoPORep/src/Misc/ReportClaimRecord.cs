using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Claims;
using Rallato.Common.Reports;
using Rallato.Persist;
using Rallato.Persist.Common;

namespace Rallato.PORep.Misc
{
    /// <summary>
    /// A claim's report in the practice's report batch (ReportClaim: the reports that a claim names, its
    /// form and, AttachRpt = 1, its attachment report), with the claim's insurance type; a workstation's
    /// scheduled claims are the rows it put in the batch.
    /// </summary>
    [TableMapping("ReportClaim")]
    [DefineFilter(SELBY_STATION, "StationId = ?", "@StationId")]
    public class ReportClaimRecord : Persistent, IReportClaimRecord
    {
        private const string SELBY_STATION = "SelectByStationId";

        [ColumnMapping("RptId")]
        public int Rptid { get; set; }

        [ColumnMapping("RptStatus")]
        public short Rptstatus { get; set; }

        [ColumnMapping("RptType")]
        public ReportType RptType { get; set; }

        [ColumnMapping("RptDate")]
        public DateTime Rptdate { get; set; }

        [ColumnMapping("RptName")]
        public string Rptname { get; set; }

        [ColumnMapping("Descript")]
        public string Descript { get; set; }

        [ColumnMapping("RptData")]
        public byte[] Rptdata { get; set; }

        [ColumnMapping("AttachRpt")]
        public byte AttachRpt { get; set; }

        [ColumnMapping("ClaimId")]
        public int ClaimId { get; set; }

        [ColumnMapping("InsType")]
        public EClaimInsType InsuranceType { get; set; }

        [ColumnMapping("StationId")]
        public int StationId { get; set; }

        public List<IReportClaimRecord> LoadScheduledClaimRecords(int stationId, IConnection con)
        {
            return EntityCollection<ReportClaimRecord>.LoadByFilter(con, SELBY_STATION, stationId).Cast<IReportClaimRecord>().ToList();
        }

        public List<IReportClaimRecord> LoadAllClaimReportRecords(IConnection con)
        {
            return EntityCollection<ReportClaimRecord>.LoadAll(con).Cast<IReportClaimRecord>().ToList();
        }
    }
}
