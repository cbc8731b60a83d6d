/*
 * Registers the report's services: a new database connection, one unit of work resolved after it,
 * and an audit service.
 */
using System.Windows;
using Ninject;
using Ninject.Modules;
using Rallato.Common.Repository;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.Common.Services;
using Report.DailyProviderTransactions.Data;
using Report.DailyProviderTransactions.Models;
using Report.DailyProviderTransactions.ViewModels;

namespace Report.DailyProviderTransactions
{
    class DailyProviderTransactionsReportModule : NinjectModule
    {
        public override void Load()
        {
            // Data Context
            Bind<IConnection>().ToConstant<Connection>(Manager.GetNewConnection());
            
            UnitOfWork unitOfWork = this.Kernel.Get<UnitOfWork>();
            Bind<IUnitOfWork>().ToConstant<UnitOfWork>(unitOfWork);

            // Without a scope this uses Ninject's default transient scope, so each request gets a
            // new AuditService.
            Bind<IAuditService>().To<AuditService>();
        }
    }
}
