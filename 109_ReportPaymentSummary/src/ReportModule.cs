/*
 * Binds what report generation needs: a fresh connection, one shared unit of work resolved from
 * the kernel, and per-request date and practice services.
 */
using Rallato.Common.Repository;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

using Ninject;
using Ninject.Modules;

using Report.Common.Services;
using Report.PaymentSummary.Data;

namespace Report.PaymentSummary
{
    internal class ReportModule : NinjectModule
    {
        public override void Load()
        {
            // constant bindings for manual instantiations
            Bind<IConnection>().ToConstant(Manager.GetNewConnection());

            var unitOfWork = this.Kernel.Get<UnitOfWork>();
            Bind<IUnitOfWork>().ToConstant(unitOfWork);

            // other bindings
            Bind<IDateService>().To<DateService>();
            Bind<IPracticeService>().To<PracticeService>();
        }
    }
}
