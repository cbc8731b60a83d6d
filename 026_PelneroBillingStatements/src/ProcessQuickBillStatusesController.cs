/*
 * Thin controller, built through its static Factory, that passes a statement status straight to
 * the use case; no checking or transformation happens at this layer.
 */
using Pelnero.Common.Entities;
using Brivino.Core;

namespace Pelnero.BillingStatements
{
    public class ProcessQuickBillStatusesController
    {
	    public static IFactory<ProcessQuickBillStatusesController> Factory { get; set; }
        private readonly ProcessQuickBillStatusesUseCase processQuickBillStatusesUseCase;

		public ProcessQuickBillStatusesController(ProcessQuickBillStatusesUseCase processQuickBillStatusesUseCase)
        {
            this.processQuickBillStatusesUseCase = processQuickBillStatusesUseCase;
        }

        public void Execute(StatementStatus status)
        {
            processQuickBillStatusesUseCase.Execute(status);
        }
    }
}
