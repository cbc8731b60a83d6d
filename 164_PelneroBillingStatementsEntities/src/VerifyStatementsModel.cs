/*
 * Input for statement verification: a database connection, the QuickBill users, the statements to
 * check, the statement type and the selected user ID. It also carries flags for guarantor notes,
 * IsDorroRixCredentialsAvailable, a missing eTrans account and office acknowledgement.
 */
using System.Collections.Generic;
using Rallato.Persist.Common;

namespace Pelnero.BillingStatements.Entities
{
    public class VerifyStatementsModel
    {
        public IConnection Connection { get; set; }

        public List<QuickBillAccount> QuickBillUsers { get; set; }

        public List<BillingStatement> BillingStatements { get; set; }

        public StatementType StatementType { get; set; }

        public string SelectedQuickBillUserId { get; set; }

        public bool ShowGuarantorNotes { get; set; }

        public bool IsDorroRixCredentialsAvailable { get; set; }

        public bool IsMissingEtransAccount { get; set; }

        public bool OfficeAcknowledgement { get; set; }
    }
}
