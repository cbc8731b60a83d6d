/*
 * Registers the Ninject bindings a SubmissionHistoryController needs: the submission history DAO
 * and view, a message presenter, a connection DAO, the permissions use case and a statement
 * serialization DAO.
 */
namespace Pelnero.Common.Main.Factories.BillingStatements
{
	using Pelnero.BillingStatements.DataAccess.Daos;
	using Pelnero.BillingStatements.Entities.Daos;
	using Pelnero.BillingStatements.History;
	using Pelnero.BillingStatements.UI;
	using Pelnero.DataAccess.Faircom;
	using Rallato.Common.Security;
	using Rallato.Persist.Common;
	using Rallato.Shared.Legacy;
	using Brivino.Core;
	using Brivino.Core.Ui.WinForms;

	/// <summary>
    /// Creation factory for SubmissionHistoryController.
    /// </summary>
    public class SubmissionHistoryControllerFactory : NinjectFactory<SubmissionHistoryController>, IFactory<SubmissionHistoryController>
    {
	    /// <inheritdoc />
	    protected override void Configure()
	    {
		    this.Kernel.Bind<ISubmissionHistoryDao>().To<SubmissionHistoryDao>();
		    this.Kernel.Bind<IMessagePresenter>().To<MessagePresenter>();
		    // The view is bound to the concrete SubmissionHistoryView class, so each resolve
		    // creates a view rather than taking one from a caller.
		    this.Kernel.Bind<ISubmissionHistoryView>().To<SubmissionHistoryView>();
		    this.Kernel.Bind<IConnectionDao>().To<ConnectionDao>();
		    this.Kernel.Bind<IPermissionsUseCase>().To<PermissionsUseCase>();
		    this.Kernel.Bind<ISerializeStatementDao>().To<SerializeStatementDao>();
	    }
    }
}
