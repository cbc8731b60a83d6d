/*
 * Supplies report generation with one new connection, a unit of work and the options provider
 * service, each bound as a single constant instance.
 */
using Rallato.OptionProvider.Services;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Ninject;
using Ninject.Modules;
using Report.ReferralAnalysis.Data;

namespace Report.ReferralAnalysis
{
    public class ReportModule : NinjectModule
    {
        #region Public members
        public override void Load()
        {
            Bind<IConnection>().ToConstant<Connection>(Manager.GetNewConnection());
            // UnitOfWork is resolved only after IConnection is bound, so it can receive that
            // connection.
            var unitOfWork = Kernel.Get<UnitOfWork>();
            Bind<Rallato.Common.Repository.IUnitOfWork>().ToConstant<UnitOfWork>(unitOfWork);

            var service = Kernel.Get<INFOptionsProviderService>();
            Bind<Rallato.Common.IOptionsProviderService>().ToConstant<INFOptionsProviderService>(service);
        }
        #endregion
    }
}
