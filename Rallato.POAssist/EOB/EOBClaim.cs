using System.Collections.Generic;
using System.Linq;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.EOB;

namespace Rallato.POAssist.EOB
{
    /// <summary>
    /// A claim of a received remittance (EOBClaim) with its procedures in their EOB order.
    /// </summary>
    public partial class EOBClaim
    {
        readonly EOBClaimRecord record;

        /// <summary>The remittance claim read through a connection of its own (as Claim(int) is).</summary>
        public EOBClaim(int eobClaimId)
            : this(Manager.GetNewConnection(), eobClaimId)
        {
        }

        public EOBClaim(IConnection connection, int eobClaimId)
        {
            record = connection.GetEntity<EOBClaimRecord>(eobClaimId) ?? new EOBClaimRecord();
            Procedures = record.EOBClaimID == 0 ? new List<EOBClaimProc>()
                : connection.GetEntities<EOBClaimProcRecord>("ByEOBClaimID", eobClaimId).Select(p => new EOBClaimProc(p)).ToList();
        }

        public List<EOBClaimProc> Procedures { get; }

        public bool IsValid()
        {
            return record.EOBClaimID != 0;
        }
    }

    /// <summary>A procedure of a remittance's claim, matched to the practice's procedure by RallatoProcID.</summary>
    public partial class EOBClaimProc
    {
        readonly EOBClaimProcRecord record;

        public EOBClaimProc(EOBClaimProcRecord record)
        {
            this.record = record;
        }

        public int RallatoProcID { get => record.RallatoProcID; set => record.RallatoProcID = value; }

        public string EOBProcCode { get => record.EOBProcCode; set => record.EOBProcCode = value; }

        public string EOBProcCode2 { get => record.EOBProcCode2; set => record.EOBProcCode2 = value; }

        public decimal ProcCharge { get => record.ProcCharge; set => record.ProcCharge = value; }

        public DBOpResult DbUpdate(IConnection connection)
        {
            return new DBOpResult(record.Update(connection) ? EDBResult.Success : EDBResult.Failed);
        }
    }
}
