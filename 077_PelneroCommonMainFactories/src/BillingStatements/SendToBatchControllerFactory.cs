/*
 * Registers the one use case a SendToBatchController needs,
 * SendBillingStatementsToBatchOrPrintUseCase, which the print controller factory binds the same
 * way.
 */
namespace Pelnero.Common.Main.Factories.BillingStatements
{
	using Pelnero.BillingStatements.Entities.Generate;
	using Pelnero.BillingStatements.Generate;
	using Brivino.Core;

	/// <summary>
	/// Creation factory for SendToBatchController.
	/// </summary>
	public class SendToBatchControllerFactory : NinjectFactory<SendToBatchController>, IFactory<SendToBatchController>
	{
		/// <inheritdoc />
		protected override void Configure()
		{
			this.Kernel.Bind<ISendBillingStatementsToBatchOrPrintUseCase>().To<SendBillingStatementsToBatchOrPrintUseCase>();
		}
	}
}
