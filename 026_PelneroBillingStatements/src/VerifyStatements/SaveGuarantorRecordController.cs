/*
 * Thin entry point that passes the verified statements and a connection straight to
 * SaveGuarantorRecordService, which writes back the edited guarantor contact fields.
 */
namespace Pelnero.BillingStatements.VerifyStatements
{
    using System.Collections.Generic;
    using Brivino.Core;
    using Rallato.Persist.Common;

    public class SaveGuarantorRecordController
    {
        private readonly SaveGuarantorRecordService saveGuarantorRecordService;
        public static IFactory<SaveGuarantorRecordController> Factory { get; set; }

        public SaveGuarantorRecordController(SaveGuarantorRecordService saveGuarantorRecordService)
        {
            this.saveGuarantorRecordService = saveGuarantorRecordService;
        }

        /// <summary>
        /// A null connection is allowed; the service then creates its own.
        /// </summary>
        public void Execute(List<VerifyBillingStatement> billingStatements, IConnection connection)
        {
            saveGuarantorRecordService.Execute(billingStatements, connection);
        }
    }
}
