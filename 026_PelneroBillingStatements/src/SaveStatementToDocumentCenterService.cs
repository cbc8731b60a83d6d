/*
 * Stores a formatted copy of each billing statement in the patient's Document Center when the
 * QuickBill account settings ask for it. Execute opens one database connection and reports
 * progress through the multi-status presenter. Each statement is formatted with the sender for its
 * provider and handed to the Document Center DAO on that shared connection. Per-statement errors
 * are logged and folded into a single failure flag in the response.
 */
namespace Pelnero.BillingStatements
{
    using System;
    using Pelnero.BillingStatements.Entities.Daos;
    using Pelnero.BillingStatements.FormatStatement;
    using Pelnero.BillingStatements.Settings;
    using Entities;
    using Brivino.Logging;
    using Rallato.Persist.Common;
    using Submission;

    public class SaveStatementToDocumentCenterService : ISaveStatementService
    {
        private readonly IStatementFormatService statementFormatService;
        private readonly IQuickBillAccountSettingsDao quickBillAccountSettingsDao;
        private readonly ISaveToDocumentCenterDao saveToDocumentCenterDao;
        private readonly GetStatementColorController getStatementColorController;
        private readonly IConnectionDao connectionDao;
        public string Name { get { return "Saving to Document Center"; } }
        private readonly ILog log = Logging.MakeLogger(typeof(SaveStatementToDocumentCenterService));

        public SaveStatementToDocumentCenterService(IStatementFormatService statementFormatService, IQuickBillAccountSettingsDao quickBillAccountSettingsDao,ISaveToDocumentCenterDao saveToDocumentCenterDao, GetStatementColorController getStatementColorController, IConnectionDao connectionDao)
        {
            this.statementFormatService = statementFormatService;
            this.quickBillAccountSettingsDao = quickBillAccountSettingsDao;
            this.saveToDocumentCenterDao = saveToDocumentCenterDao;
            this.getStatementColorController = getStatementColorController;
            this.connectionDao = connectionDao;
        }

        public SaveStatementServicesResponse Execute(SaveStatementServicesRequest request, ISenderService senderService, IMultiStatusPresenter multiStatusPresenter)
        {
            var settings = quickBillAccountSettingsDao.Load();
            bool hadSaveErrors = false;
            // With the setting off nothing is saved, and the response reports success with no
            // message.
            if (settings.SendToDocumentCenter)
            {
              
                var connection = connectionDao.Get();
                // One connection serves the whole batch and is passed to every Save call; an
                // exception from Open leaves Execute before any progress row is added.
                connection.Open();
                
                // The returned index identifies this service's progress row, whose total is the
                // statement count.
                int displayIndex = multiStatusPresenter.Add(Name, request.BillingStatements.Count);
                foreach(var billingStatement in request.BillingStatements)
                {
                    // Incremented before the save, so the counter advances for failed statements
                    // too.
                    multiStatusPresenter.Increment(displayIndex);
                    try
                    {
                        var sender = senderService.Get(billingStatement.ProviderId);
                        var content = BuildFormattedStatement(billingStatement, sender, request);
                        saveToDocumentCenterDao.Save(content, billingStatement.PatientId, connection);
                    }
                    catch (Exception ex)
                    {
                        log.Error("Unable to save billing statement to Document Center", ex);
                        // A failure does not stop the loop; the remaining statements are still
                        // attempted and the response is marked failed.
                        hadSaveErrors = true;
                    }
                }
                connection.Close();
                multiStatusPresenter.Close();
            }
            // Three statements with one failing, for example, give Result false and the generic
            // message, which does not say which guarantor failed.
            var response = new SaveStatementServicesResponse
            {
                Result = !hadSaveErrors,
                Message = !hadSaveErrors ? null : new Brivino.Core.Entities.MessageDetails
                {
                    Message = "Error creating Document Center document for one or more guarantors."
                }
            };
            return response;
        }

        private string BuildFormattedStatement(BillingStatement billingStatement, Sender sender, SaveStatementServicesRequest request)
        {
            // The colour scheme is looked up per statement from the requesting user's id.
            string colorScheme = getStatementColorController.Execute(request.UserId);

            // Statements not marked for mailing are formatted as e-statements; mailed ones use the
            // request's statement type.
            var statementType = StatementType.EStatement;
            if (billingStatement.SendByMail)
            {
                statementType = request.StatementType;
            }
            return statementFormatService
                .FormatStatement(billingStatement, sender, request.SubmissionId, statementType,
                    colorScheme, true);
        }
    }
}
