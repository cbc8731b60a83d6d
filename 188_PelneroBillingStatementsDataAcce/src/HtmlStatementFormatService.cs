/*
 * Renders a billing statement to HTML with Scriban templates. FormatStatement splits the statement
 * and dunning texts into fixed-size line arrays, stores each value in its own script object under
 * a named variable, stacks those objects on a TemplateContext, and renders either the electronic
 * or the mailed template. Both templates are loaded from IHtmlTemplateDao and parsed on first use,
 * then reused by later calls on the same instance. Any exception during rendering is logged and
 * replaced by a short HTML error heading, so the caller always receives a string.
 */
using System.Linq;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.FormatStatement;
using Pelnero.BillingStatements.Submission;
using Scriban;
using Scriban.Runtime;
using Pelnero.BillingStatements.Entities.Daos;
using Brivino.Logging;

namespace Pelnero.BillingStatements.DataAccess
{
    public class HtmlStatementFormatService : IStatementFormatService
    {
        private readonly IHtmlTemplateDao htmlTemplateDao;

        private Template electronicStatementTemplate;
        /// <summary>
        /// The template is loaded lazily, so the DAO is read only when the first e-statement is
        /// rendered. If loading throws, the field stays null and the next call tries again.
        /// </summary>
        private Template ElectronicStatementTemplate =>
            electronicStatementTemplate ??= Template.Parse(htmlTemplateDao.LoadElectronicStatementTemplate());

        private Template mailedStatementTemplate;
        private Template MailedStatementTemplate =>
            mailedStatementTemplate ??= Template.Parse(htmlTemplateDao.LoadMailedStatementTemplate());

        private readonly ILog log = Logging.MakeLogger(typeof(HtmlStatementFormatService));

        public HtmlStatementFormatService(IHtmlTemplateDao htmlTemplateDao)
        {
            this.htmlTemplateDao = htmlTemplateDao;
        }

        #region IStatementFormatService Members

        public string FormatStatement(BillingStatement billingStatement, Sender sender, int submissionId, StatementType statementType, string statementColor, bool showGuarantorNotes)
        {
            string result = string.Empty;
            try
            {
                // The statement message is split with the arguments 5 and 90, and the dunning text
                // with 4 and 90. The placeholder array below also has four entries, so the
                // template sees the same shape whichever branch is taken.
                string[] statementMessages = SplitMessage.SplitMessageIntoLines(billingStatement.StatementMessage, 5, 90);

                // When guarantor notes may not be shown, a fixed notice fills the first of four
                // lines in place of the note or dunning text.
                string[] dunningMessages = showGuarantorNotes ? SplitMessage.SplitMessageIntoLines(GetDunningMessage(billingStatement), 4, 90) : new[] { "<May not be viewed according to your security option rights>", "", "", "" };

                string recipientName = SubmissionConverter.BuildMailToName(billingStatement);

                var bsGlobal = new ScriptObject();
                var senderGlobal = new ScriptObject();
                var submissionIdGlobal = new ScriptObject();
                var statementMessages1Global = new ScriptObject();
                var dunningMessages1Global = new ScriptObject();
                var recipientNameGlobal = new ScriptObject();
                var statementTypeGlobal = new ScriptObject();
                var statementColorGlobal = new ScriptObject();
                var lineItemsGlobal = new ScriptObject();

                bsGlobal["billingStatement"] = billingStatement;
                senderGlobal["sender"] = sender;
                submissionIdGlobal["submissionId"] = submissionId;
                statementMessages1Global["statementMessages"] = statementMessages;
                dunningMessages1Global["dunningMessages"] = dunningMessages;
                recipientNameGlobal["recipientName"] = recipientName;
                statementTypeGlobal["statementType"] = statementType.ToString();
                statementColorGlobal["statementColor"] = statementColor;

                // lineItems is set only when at least one group exists. It holds the first group
                // minus its first element, so a group of 3 items gives 2. With no groups the
                // variable is never defined for the template.
                if (billingStatement.LineItemGroups.Count > 0)
                {
                    lineItemsGlobal["lineItems"] = billingStatement.LineItemGroups[0].Skip(1);
                }

                // Every pushed global is visible while the template renders, so the names assigned
                // above are the names the templates must reference.
                var context = new TemplateContext();
                context.PushGlobal(bsGlobal);
                context.PushGlobal(senderGlobal);
                context.PushGlobal(submissionIdGlobal);
                context.PushGlobal(statementMessages1Global);
                context.PushGlobal(dunningMessages1Global);
                context.PushGlobal(recipientNameGlobal);
                context.PushGlobal(statementTypeGlobal);
                context.PushGlobal(statementColorGlobal);
                context.PushGlobal(lineItemsGlobal);

                // Every statement type other than EStatement uses the mailed template.
                result = statementType == StatementType.EStatement
                    ? ElectronicStatementTemplate.Render(context)
                    : MailedStatementTemplate.Render(context);
            }
            catch (System.Exception e)
            {
                // This catch also covers failures while a template is being loaded, so a missing
                // template shows the error heading instead of failing the caller.
                log.Error("Unable to render preview for this statement", e);
                result = "<h1>Unable to render preview for this statement</h1>";
            }

            return result;
        }


        /// <summary>
        /// A non-empty guarantor note takes precedence over the dunning message. An empty note
        /// counts as absent.
        /// </summary>
        private string GetDunningMessage(BillingStatement billingStatement)
        {
            if (!string.IsNullOrEmpty(billingStatement.GuarantorNote))
            {
                return billingStatement.GuarantorNote;
            }

            return billingStatement.DunningMessage;
        }
        #endregion
    }
}
