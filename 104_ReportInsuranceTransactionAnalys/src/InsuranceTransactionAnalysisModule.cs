using System;
using Ninject;
using Ninject.Modules;
using Rallato.Common.Repository;
using Report.InsuranceTransactionAnalysis.Data;

#pragma warning disable CS8618

namespace Report.InsuranceTransactionAnalysis;

/// <summary>
/// Ninject Module class for the report.
/// </summary>
public class InsuranceTransactionAnalysisModule : NinjectModule
{
	/// <summary>
	/// Loads dependency injection bindings for the report.
	/// </summary>
	public override void Load()
	{
		// Must come first, since resolving the unit of work on the next lines may need this
		// connection.
		Bind<Rallato.Persist.Common.IConnection>().ToConstant(Rallato.Persist.Core.Manager.GetNewConnection());
		
		// unit of work
		var unitOfWork = (Kernel ?? throw new InvalidOperationException()).Get<UnitOfWork>();
		// Bound as a constant, so every resolution within this kernel gets this same unit of work.
		Bind<IUnitOfWork>().ToConstant(unitOfWork);
	}
}
