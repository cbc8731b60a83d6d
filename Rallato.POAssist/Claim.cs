using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Claims;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Misc.Guestimate;
using Rallato.PORep.Production;
using Rallato.POAssist.Progress.Items;

namespace Rallato.POAssist
{
    /// <summary>
    /// An insurance claim of the practice with its procedures (the claim's rows of ClaimProceduresX_view).
    /// </summary>
    public partial class Claim
    {
        ClaimRecord record;

        public Claim(int claimId)
            : this(claimId, null)
        {
        }

        public Claim(int claimId, IConnection connection)
        {
            record = (connection ?? Manager.GetNewConnection()).GetEntity<ClaimRecord>(claimId) ?? new ClaimRecord();
            Procedures = LoadProcedures(connection);
        }

        public int ClaimID => record.ClaimId;

        public EClaimInsType InsType => record.InsType;

        public List<ProcedureContainer> Procedures { get; private set; }

        /// <summary>A claim is valid when it was found in the database.</summary>
        public bool IsValid()
        {
            return record.ClaimId != 0;
        }
    }
}
