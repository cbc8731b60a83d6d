/*
 * Registers the Ninject bindings. Connections and loggers are built anew on each request, while
 * the services are single shared instances. Two options providers are bound: the registry one is
 * named and marked implicit, which Ninject ranks below the explicit Default binding.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Main.Logging;
using Rallato.Common;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.ReportManager.Core;
using Brivino.Logging;
using Ninject.Infrastructure;
using Ninject.Modules;
using Ninject.Parameters;
using ReportManager.PAImportUtility.Services;

namespace ReportManager.PAImportUtility {
	public class AppModule : NinjectModule {
		public override void Load() {
			Bind<IConnection>().ToMethod(_ => Manager.GetNewConnection());
			// ParentContext.Plan.Type is the class receiving the ILog, so each logger is made for
			// its consumer; this relies on the ILog being injected into another type.
			Bind<ILog>().ToMethod(c => Logging.MakeLogger(c.Request.ParentContext.Plan.Type));

			((IHaveBindingConfiguration)Bind<IOptionsProviderService>().ToConstant(OptionsProvider.Registry).Named("RegOptionsProvider")).BindingConfiguration.IsImplicit = true;
			Bind<IOptionsProviderService>().ToConstant(OptionsProvider.Default);
			Bind<IDirectoryService>().ToConstant(new DirectoryService());
			Bind<IPasswordCheckService>().ToConstant(new PasswordCheckService());
			Bind<IEnvironmentService>().ToConstant(new EnvironmentService());

			// These are bound to types in Ninject's default transient scope, so every resolution
			// constructs a new instance.
			Bind<IPAConverter>().To<PAConverter>();
			Bind<IReportDataManager>().To<ReportDataManager>();
		}
	}
}
