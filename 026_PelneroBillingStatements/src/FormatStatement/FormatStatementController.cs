/*
 * Turns one billing statement into formatted text. Both Execute overloads forward to the injected
 * use case and differ only in where the provider id, which decides the sender details, comes from.
 */
using Pelnero.BillingStatements.Entities;
using Brivino.Core;
using Brivino.Logging;

namespace Pelnero.BillingStatements.FormatStatement
{
    

    public class FormatStatementController
    {
        private readonly IFormatStatementUseCase formatStatementUseCase;
        public static IFactory<FormatStatementController> Factory { get; set; }

        public FormatStatementController(IFormatStatementUseCase formatStatementUseCase)
        {
            this.formatStatementUseCase = formatStatementUseCase;
        }

        /// <summary>
        /// Uses the statement's own ProviderId, so the sender resolved is the one tied to that
        /// statement.
        /// </summary>
        public string Execute(BillingStatement billingStatement, StatementType statementType, string statementColor, bool showGuarantorNotes)
        {
            var providerId = billingStatement.ProviderId;
            return formatStatementUseCase.Execute(billingStatement, providerId, statementType, statementColor, showGuarantorNotes);
        }

        /// <summary>
        /// Takes the provider id from the caller and ignores the statement's ProviderId.
        /// </summary>
        public string Execute(BillingStatement billingStatement, StatementType statementType, string statementColor, string providerId, bool showGuarantorNotes)
        {
            return formatStatementUseCase.Execute(billingStatement, providerId, statementType, statementColor, showGuarantorNotes);
        }
    }
}
