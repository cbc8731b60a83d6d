/*
 * Ninject bindings used when generating the report: a new connection, one shared unit of work, the
 * options provider instance, and the date and practice services.
 */
using Rallato.Common;
using Rallato.Common.Repository;
using Rallato.Persist.Core;
using Ninject;
using Ninject.Modules;
using Report.AdjustmentSummary.Data;
using Report.Common.Services;

namespace Report.AdjustmentSummary
{
    internal class ReportModule : NinjectModule
    {
        public override void Load()
        {
            // data

            Bind<Rallato.Persist.Common.IConnection>().ToConstant(Manager.GetNewConnection());
            // Resolved once after the connection binding and bound as a constant, so every
            // IUnitOfWork request gets this same instance.
            var unitOfWork = Kernel.Get<UnitOfWork>();
            Bind<IUnitOfWork>().ToConstant(unitOfWork);
            
            // services

            Bind<IOptionsProviderService>().ToConstant(OptionsProvider.INF);
            Bind<IDateService>().To<DateService>();
            Bind<IPracticeService>().To<PracticeService>();
        }
    }
}
