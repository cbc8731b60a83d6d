/*
 * Saves the note of one account submission by passing the submission and connection unchanged to
 * the injected SaveAccountSubmissionRecordService, which runs the update. The static Factory
 * property is the slot from which callers get instances.
 */
using Pelnero.BillingStatements.Entities.History;
using Rallato.Persist.Common;
using Brivino.Core;

namespace Pelnero.BillingStatements.History
{
    public class SaveAccountSubmissionRecordController
    {
        public static IFactory<SaveAccountSubmissionRecordController> Factory { get; set; }
        private readonly SaveAccountSubmissionRecordService saveAccountSubmissionRecordService;

        public SaveAccountSubmissionRecordController(SaveAccountSubmissionRecordService saveAccountSubmissionRecordService)
        {
            this.saveAccountSubmissionRecordService = saveAccountSubmissionRecordService;
        }

        public void Execute(AccountSubmission accountSubmission, 
                            IConnection connection)
        {
            saveAccountSubmissionRecordService.Execute(accountSubmission, connection);
        }
    }
}
