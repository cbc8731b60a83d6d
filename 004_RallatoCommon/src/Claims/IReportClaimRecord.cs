/*
 * A stored report tied to a claim and an insurance slot, holding raw bytes and a settable status.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Reports;
using Rallato.Persist.Common;

namespace Rallato.Common.Claims
{
    public interface IReportClaimRecord
    {
        int Rptid { get; }
        short Rptstatus { get; set; }
        ReportType RptType { get; }
        DateTime Rptdate { get; }
        string Rptname { get; }
        string Descript { get; }
        Byte[] Rptdata { get; }
        Byte AttachRpt { get; }
        int ClaimId { get; }
        EClaimInsType InsuranceType { get; }
        /// <summary>
        /// Loads the records for a station id, and Update saves changes, both through a
        /// caller-supplied IConnection.
        /// </summary>
        List<IReportClaimRecord> LoadScheduledClaimRecords(int stationId, IConnection con);
        bool Update(IConnection con);
    }
}
