/*
 * Binds one new connection and a single unit of work for the report run, without the filter's
 * theme and repository-aware bindings.
 */
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Ninject;
using Ninject.Modules;
using Report.Common.Data;
using Rallato.Common.Repository;
using Report.Common.Services.NonGeneric;
using Report.InsurancePaymentSummary.Data;

namespace Report.InsurancePaymentSummary
{
	/// <summary>
	/// InsurancePaymentSummary NinjectModule.
	/// </summary>
	internal class InsurancePaymentSummaryReportModule : NinjectModule
	{
		public override void Load()
		{
			this.Bind<IConnection>().ToConstant(Manager.GetNewConnection());
			// The connection is bound first so that it exists before this resolution.
			var unitOfWork = Kernel.Get<UnitOfWork>();
			this.Bind<IUnitOfWork>().ToConstant(unitOfWork);
		}
	}
}
