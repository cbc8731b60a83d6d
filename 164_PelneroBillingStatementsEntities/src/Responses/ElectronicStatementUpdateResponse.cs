/*
 * Outcome of an electronic statement update: a result type and an error message.
 */
namespace Pelnero.BillingStatements.Entities.Responses
{
    public class ElectronicStatementUpdateResponse
    {
        public StatementUpdateResponse Type { get; set; }

        public string ErrorMessage { get; set; }
    }
}
