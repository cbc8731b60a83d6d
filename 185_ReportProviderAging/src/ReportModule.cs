/*
 * Ninject bindings for report generation: one new connection and one UnitOfWork bound as
 * constants, plus the agreement and aging services bound to their implementations for
 * ProviderAgingReport's constructor.
 */
using Ninject.Modules;
using Ninject;
using Report.ProviderAging.Data;
using Rallato.Common.Repository;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.ProviderAging.Services;
using Report.Common.Services;

namespace Report.ProviderAging
{
    internal class ReportModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IConnection>().ToConstant(Manager.GetNewConnection());
            var unitOfWork = Kernel.Get<UnitOfWork>();
            Bind<IUnitOfWork>().ToConstant(unitOfWork);
            
            Bind<IPaymentAgreementService>().To<PaymentAgreementService>();
            Bind<IAgingsCalculationService>().To<AgingsCalculationService>();
        }
    }
}
