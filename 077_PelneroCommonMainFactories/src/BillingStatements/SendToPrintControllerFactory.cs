/*
 * Registers the batch-or-print use case for SendToPrintController. The binding matches the batch
 * controller factory's, so both controllers get the same use case class.
 */
namespace Pelnero.Common.Main.Factories.BillingStatements
{
	using Pelnero.BillingStatements.Entities.Generate;
	using Pelnero.BillingStatements.Generate;
	using Brivino.Core;

	/// <summary>
	/// Creation factory for SendToPrintController.
	/// </summary>
	public class SendToPrintControllerFactory : NinjectFactory<SendToPrintController>, IFactory<SendToPrintController>
	{
		/// <inheritdoc />
		protected override void Configure()
		{
			this.Kernel.Bind<ISendBillingStatementsToBatchOrPrintUseCase>().To<SendBillingStatementsToBatchOrPrintUseCase>();
		}
	}
}
