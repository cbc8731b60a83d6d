/*
 * Sort orders for the referral report, each carrying a description with its display text.
 */
using System.ComponentModel;

namespace Report.ReferralAnalysis.Models
{
    public enum ReferralSort
    {
        [Description("Referral Name")]
        Name,
        [Description("# of Referrals, from highest")]
        Number,
        [Description("Production, from highest")]
        Production
    }
}
