/*
 * Holds one result row whose payment and history indicators come back as integer columns rather
 * than bools, next to the latest procedure date.
 */
using System;
using Rallato.Common.Claims;
using Rallato.Persist;

namespace ClaimsApi.Dao.ClaimStatus
{
    public class FullProcLogQueryData
    {
        [ColumnMapping("hasPayments")]
        public int hasPayments { get; set; }
        [ColumnMapping("hasHistory")]
        public int hasHistory{ get; set; }
        [ColumnMapping("latestProcedureDate")]
        public DateTime latestProcedureDate { get; set; }
    }
}
