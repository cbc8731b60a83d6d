/*
 * Builds a claim from a transaction row, taking either its primary or its secondary claim id and
 * status, as the isSecondary flag selects.
 */
using Report.ProviderAging.Data;

namespace Report.ProviderAging.Models
{
    public class Claim : Report.Common.Models.Claim
    {
        public Claim(TransactionPersistent transaction, bool isSecondary)
        {
            Id = isSecondary ? transaction.SecondaryClaimId : transaction.PrimaryClaimId;
            Status = isSecondary ? transaction.SecondaryClaimStatus : transaction.PrimaryClaimStatus;
        }
    }
}
