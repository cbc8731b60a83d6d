/*
 * Converts a BillingStatement into the Statement submission shape. It gives the source statement a
 * new reference number, builds the mail-to name, wraps the address and line items in submission
 * types, and splits the statement and dunning texts into fixed counts of 90-character lines.
 */
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Submission;
using System.Collections.Generic;

namespace Pelnero.BillingStatements.Submission
{
    public static class SubmissionConverter
    {
        /// <summary>
        /// Changes its argument: ReferenceNumber is overwritten on each call, before the Statement
        /// constructor receives the statement.
        /// </summary>
        public static Statement Execute(BillingStatement billingStatement)
        {
            billingStatement.ReferenceNumber = ReferenceNumberGenerator.CreateReferenceId();

            return new Statement(billingStatement)
            {
                MailToName = BuildMailToName(billingStatement),
                Address = ConvertToAddressSubmission(billingStatement.Address),
                LineItemGroups = ConvertToLineItemSubmission(billingStatement.LineItemGroups),
                StatementMessage = ConvertToStatementMessages(billingStatement.StatementMessage),
                DunningMessage = ConvertToDunningMessages(GetDunningMessage(billingStatement))
            };
        }

        /// <summary>
        /// A non-empty GuarantorNote takes the dunning slot in place of DunningMessage; a null or
        /// empty note falls back to DunningMessage.
        /// </summary>
        private static string GetDunningMessage(BillingStatement billingStatement)
        {
            if(!string.IsNullOrEmpty(billingStatement.GuarantorNote))
            {
                return billingStatement.GuarantorNote;
            }

            return billingStatement.DunningMessage;
        }

        /// <summary>
        /// A whitespace-only MI counts as absent; for example, Title "Mr", FirstName "A", MI "B"
        /// and LastName "C" give "Mr A B C" with UseTitle true, and "A C" with UseTitle false and
        /// an empty MI.
        /// </summary>
        public static string BuildMailToName(BillingStatement billingStatement)
        {
            var title = billingStatement.UseTitle ? $"{billingStatement.Title} " : "";
            if (string.IsNullOrWhiteSpace(billingStatement.MI))
            {
                return $"{title}{billingStatement.FirstName} {billingStatement.LastName}";
            }
            return $"{title}{billingStatement.FirstName} {billingStatement.MI} {billingStatement.LastName}";
        }

        private static AddressSubmission ConvertToAddressSubmission(Address address)
        {
            return new AddressSubmission(address);
        }

        /// <summary>
        /// Keeps the group structure, mapping each inner list item by item, so group count and
        /// order match the input.
        /// </summary>
        private static List<List<LineItemSubmission>> ConvertToLineItemSubmission(List<List<LineItem>> lineItemGroups)
        {
            return lineItemGroups.ConvertAll(m => m.ConvertAll(x => new LineItemSubmission(x)));
        }

        /// <summary>
        /// The split always returns exactly five entries, splitting on carriage returns and
        /// wrapping long lines at the last space within 90 characters; text past five lines is
        /// dropped, and unused slots come through as null.
        /// </summary>
        private static StatementMessages ConvertToStatementMessages(string statementMessages)
        {
            var lines = SplitMessage.SplitMessageIntoLines(statementMessages, 5, 90);
            return new StatementMessages()
            {
                line1 = lines.Length > 0 ? lines[0] : string.Empty,
                line2 = lines.Length > 1 ? lines[1] : string.Empty,
                line3 = lines.Length > 2 ? lines[2] : string.Empty,
                line4 = lines.Length > 3 ? lines[3] : string.Empty,
                line5 = lines.Length > 4 ? lines[4] : string.Empty
            };
        }
        /// <summary>
        /// Same splitting as statement messages but capped at four lines, so a long guarantor note
        /// or dunning message is cut after its fourth wrapped line.
        /// </summary>
        private static DunningMessages ConvertToDunningMessages(string dunningMessages)
        {
            var lines = SplitMessage.SplitMessageIntoLines(dunningMessages, 4, 90);
            return new DunningMessages()
            {
                line1 = lines.Length > 0 ? lines[0] : string.Empty,
                line2 = lines.Length > 1 ? lines[1] : string.Empty,
                line3 = lines.Length > 2 ? lines[2] : string.Empty,
                line4 = lines.Length > 3 ? lines[3] : string.Empty
            };
        }
    }
}
