/*
 * Builds a FormatStatementController through Ninject, with a subset of the electronic-statements
 * bindings: practice settings, the format use case, HTML formatting with its template DAO,
 * statement messages, the sender service and provider info.
 */
using Pelnero.BillingStatements.DataAccess;
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.FormatStatement;
using Pelnero.BillingStatements.Submission;
using Pelnero.DataAccess.Faircom;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories.BillingStatements
{
	public class FormatStatementControllerFactory : NinjectFactory<FormatStatementController>, IFactory<FormatStatementController>
	{
		protected override void Configure()
		{
			Kernel.Bind<IPracticeSettingsDao>().To<PracticeSettingsDao>();
			Kernel.Bind<IFormatStatementUseCase>().To<FormatStatementUseCase>();
			Kernel.Bind<IStatementFormatService>().To<HtmlStatementFormatService>();
			// Written with its full namespace, so this binding does not depend on which of the
			// imported namespaces hold a class of that name.
			Kernel.Bind<IHtmlTemplateDao>().To<Pelnero.BillingStatements.DataAccess.Daos.HtmlTemplateDao>();
			Kernel.Bind<IStatementMessageDao>().To<StatementMessageDao>();
			Kernel.Bind<ISenderService>().To<SenderService>();
			Kernel.Bind<IProviderInfoDao>().To<ProviderInfoDao>();
		}
	}
}
