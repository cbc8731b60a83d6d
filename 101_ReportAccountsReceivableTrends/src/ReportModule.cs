/*
 * Bindings used when the report is generated: a new connection, a unit of work resolved once and
 * shared, the date service, and the aging calculation service, which the report itself needs.
 */
using Ninject;
using Ninject.Modules;

namespace Report.AccountsReceivableTrends
{
    public class ReportModule : NinjectModule
    {
        public override void Load()
        {
            Bind<Rallato.Persist.Common.IConnection>().ToConstant(Rallato.Persist.Core.Manager.GetNewConnection());
            var unitOfWork = Kernel.Get<Data.UnitOfWork>();
            Bind<Rallato.Common.Repository.IUnitOfWork>().ToConstant(unitOfWork);
            Bind<Common.Services.IDateService>().To<Common.Services.DateService>();
            Bind<Common.Services.IAgingsCalculationService>().To<Common.Services.AgingsCalculationService>();
        }
    }
}
