/*
 * Two contracts that turn a BillingStatement into a formatted string. The use case takes a
 * provider id, while the service takes a resolved Sender and a submission id, both with statement
 * type, color and guarantor-notes flag.
 */
using Pelnero.BillingStatements.Entities;

namespace Pelnero.BillingStatements.FormatStatement
{
    public interface IFormatStatementUseCase
    {
        string Execute(BillingStatement billingStatement, string providerId,
            StatementType statementType, string statementColor, bool showGuarantorNotes);
    }
    
    public interface IStatementFormatService
    {
        string FormatStatement(BillingStatement billingStatement, Sender sender,
            int submissionId, StatementType statementType, string statementColor, bool showGuarantorNotes);
    }
}
