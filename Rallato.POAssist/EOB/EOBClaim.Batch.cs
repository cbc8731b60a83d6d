using System.Collections.Generic;
using System.Linq;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.EOB;

namespace Rallato.POAssist.EOB
{
    /// <summary>
    /// What 144's batch insurance payment (AccountManager) reads and writes of a remittance claim:
    /// the posted totals, the names as the lists show them, the claim's adjustments.
    /// </summary>
    public partial class EOBClaim
    {
        public decimal PaymentTotal { get => record.PaymentTotal; set => record.PaymentTotal = value; }
        public decimal AdjustmentTotal { get => record.AdjustmentTotal; set => record.AdjustmentTotal = value; }

        public string Pat_LFM => LastFirstMiddle(record.PatLastName, record.PatFirstName, record.PatMIName);
        public string SubSc_LFM => LastFirstMiddle(record.SubScLastName, record.SubScFirstName, record.SubScMIName);

        public List<EOBClaimAdj> Adjustments => record.EOBClaimID == 0 ? new List<EOBClaimAdj>()
            : Manager.GetNewConnection().GetEntities<EOBClaimAdjRecord>("ByEOBClaimID", record.EOBClaimID).Select(a => new EOBClaimAdj(a)).ToList();

        /// <summary>Saves the changed remittance claim through a connection of its own.</summary>
        public DBOpResult DbUpdate()
        {
            return DbUpdate(Manager.GetNewConnection());
        }

        static string LastFirstMiddle(string last, string first, string middle)
        {
            string name = (last ?? string.Empty).Trim() + ", " + (first ?? string.Empty).Trim();
            return string.IsNullOrWhiteSpace(middle) ? name : name + " " + middle.Trim() + ".";
        }
    }

    public partial class EOBClaimProc
    {
        /// <summary>The remittance procedure of that id, read through a connection of its own.</summary>
        public EOBClaimProc(int eobProcId)
            : this(Manager.GetNewConnection().GetEntity<EOBClaimProcRecord>(eobProcId) ?? new EOBClaimProcRecord())
        {
        }
    }

    public partial class EOBClaimAdj
    {
        public EOBClaimAdj(EOBClaimAdjRecord record)
        {
            this.record = record;
        }

        public EOBClaimAdj()
        {
        }
    }
}
