/*
 * Chooses which claim date columns the transaction filter tests, each with a display Description.
 */
using System.ComponentModel;

namespace Report.InsuranceTransactionAnalysis.Models
{
    public enum ClaimDateRange
    {
        [Description("Sent Date")]
        Sent,
        [Description("Sent/Received Date")]
        SentReceived,
        [Description("Received Date")]
        Received,
    }
}
