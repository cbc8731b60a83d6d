using System.Collections.Generic;
using System.Linq;
using Rallato.Persist.Common;
using Rallato.PORep.Misc.Guestimate;
using Rallato.POAssist.Progress.Items;

namespace Rallato.POAssist
{
    public partial class Claim
    {
        /// <summary>
        /// The claim's procedures (its rows of ClaimProceduresX_view) with their date, fee, tooth and what
        /// the primary insurance paid, read on the caller's connection; none for a claim that was not found.
        /// </summary>
        public List<ProcedureContainer> LoadProcedures(IConnection connection)
        {
            if (record.ClaimId == 0)
            {
                return new List<ProcedureContainer>();
            }
            return GuesClaimProcedures.SelectByClaimId(connection, record.ClaimId)
                .Select(p => new ProcedureContainer
                {
                    ProcedureId = p.ProcedureId,
                    ProcedureCodeId = p.ProcCodeId,
                    Code = p.AdaCode,
                    AdaCode = p.AdaCode,
                    Date = p.Date,
                    Amount = p.Amount,
                    ProviderId = p.ProviderId ?? string.Empty,
                    ToothNumber = p.RangeStart,
                    PrimInsurancePaidAmount = p.AmtPInsPaid,
                    PrimPreAuthAmount = p.PrPreAuthAmt,
                    ScPreAuthAmount = p.ScPreAuthAmt
                }).ToList();
        }
    }
}
