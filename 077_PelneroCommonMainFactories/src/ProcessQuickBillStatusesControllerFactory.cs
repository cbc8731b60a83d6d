/*
 * Builds the controller by hand without a kernel; each Make call creates a new status DAO, use
 * case and controller.
 */
using Pelnero.BillingStatements;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories
{
	public class ProcessQuickBillStatusesControllerFactory : IFactory<ProcessQuickBillStatusesController>
	{
		public ProcessQuickBillStatusesController Make()
		{
			var useCase = new ProcessQuickBillStatusesUseCase(new StatementStatusDao());
			return new ProcessQuickBillStatusesController(useCase);
		}
	}
}
