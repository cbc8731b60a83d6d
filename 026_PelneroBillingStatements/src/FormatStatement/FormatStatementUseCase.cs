/*
 * Formats one billing statement as a string. It first resolves the sender for the given provider
 * id through the sender service, then passes the statement, the sender and the caller's options to
 * the format service.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Submission;
using Rallato.Common.Patient;
using Brivino.Core;

namespace Pelnero.BillingStatements.FormatStatement
{
    public class FormatStatementUseCase : IFormatStatementUseCase
    {
        private readonly IStatementFormatService statementFormatService;
        private readonly IPracticeSettingsDao practiceSettingsDao;
        private readonly ISenderService senderService;

        /// <summary>
        /// Passed as the third argument of FormatStatement on every call from this class.
        /// </summary>
        private const int NotUsed = -1;

        public FormatStatementUseCase(
            IStatementFormatService statementFormatService,
            IPracticeSettingsDao practiceSettingsDao,
            ISenderService senderService)
        {
            this.statementFormatService = statementFormatService;
            this.practiceSettingsDao = practiceSettingsDao;
            this.senderService = senderService;
        }

        public string Execute(BillingStatement billingStatement, string providerId, StatementType statementType, string statementColor, bool showGuarantorNotes)
        {
            // With SenderService this can be the practice sender rather than the provider's, when
            // provider settings are off or the provider has no contact data.
            var sender = senderService.Get(providerId);

            return statementFormatService.FormatStatement(billingStatement, sender, NotUsed, statementType, statementColor, showGuarantorNotes);
        }
    }
}
