using System;

namespace Rallato.POAssist.Progress.Items
{
    /// <summary>A referral in the patient's progress (the procedure's referral, reftype/refid).</summary>
    public class ReferralContainer : IProgressItemContainer
    {
        public DateTime Date { get; set; }
        public int ReferralActsId { get; set; }
        public long UniqueIdentifier => ReferralActsId;
    }

    /// <summary>A continuing care (recall) due in the patient's progress.</summary>
    public class RecallContainer : IProgressItemContainer
    {
        public DateTime Date { get; set; }
        public int RecallId { get; set; }
        public long UniqueIdentifier => RecallId;
    }
}
