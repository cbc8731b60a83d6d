/*
 * Result flag of a save, plus one message detail for the caller.
 */
using Brivino.Core.Entities;

namespace Pelnero.BillingStatements.Submission
{
    public class SaveStatementServicesResponse
    {
        public bool Result { get; set; }
        public MessageDetails Message { get; set; }
    }
}
