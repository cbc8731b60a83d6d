/*
 * Registers two DAO bindings for SubmissionHistoryService: submission history and guarantor
 * selection. The history binding matches the one in the controller factory.
 */
namespace Pelnero.Common.Main.Factories.BillingStatements
{
	using Pelnero.BillingStatements.DataAccess.Daos;
	using Pelnero.BillingStatements.Entities.Daos;
	using Pelnero.BillingStatements.History;
	using Brivino.Core;

	/// <summary>
	/// Creation factory for SubmissionHistoryService.
	/// </summary>
	public class SubmissionHistoryServiceFactory : NinjectFactory<SubmissionHistoryService>, IFactory<SubmissionHistoryService>
	{
		/// <inheritdoc />
		protected override void Configure()
		{
			this.Kernel.Bind<ISubmissionHistoryDao>().To<SubmissionHistoryDao>();
			this.Kernel.Bind<ISelectGuarantorDao>().To<SelectGuarantorDao>();
		}
	}
}
