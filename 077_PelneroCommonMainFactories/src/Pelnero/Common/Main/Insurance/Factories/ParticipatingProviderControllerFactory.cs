/*
 * Registers the insurance bindings behind a ParticipatingProviderController. These are DAOs for
 * participating providers, patient insurance, exceptions, deductibles, maximums, procedure codes,
 * connections, coverage tables, payments and claims, plus the insurance service, the
 * participating-providers use case, and the presenter and view. Its data-access and service
 * bindings match those of SaveParticipatingProvidersControllerFactory, which lacks the presenter,
 * view and use case.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Main.Factories;
using Pelnero.DataAccess.Faircom;
using Brivino.Core;
using InsuranceCoverage;
using InsuranceCoverage.Controllers;
using InsuranceCoverage.Dao;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Presenters;
using InsuranceCoverage.Services;
using InsuranceCoverage.UseCases;
using InsuranceCoverage.Views;
using Rallato.Persist.Common;

namespace Pelnero.Common.Main.Insurance.Factories
{
    public class ParticipatingProviderControllerFactory : NinjectFactory<ParticipatingProviderController>, IFactory<ParticipatingProviderController>
    {
        protected override void Configure()
        {
            Kernel.Bind<IParticipatingProvidersDao>().To<ParticipatingProvidersDao>();
            Kernel.Bind<IParticipatingProviderPresenter>().To<ParticipatingProviderPresenter>();
            Kernel.Bind<IParticipatingProviderView>().To<ParticipatingProvidersView>();
            Kernel.Bind<IInsuranceWithPatientDao>().To<InsuranceWithPatientDao>();
            Kernel.Bind<IInsuranceExceptionsDao>().To<InsuranceExceptionsDao>();
            Kernel.Bind<IInsuranceCoverageDeductibleDao>().To<InsuranceCoverageDeductibleDao>();
            Kernel.Bind<IInsuranceCoverageMaximumsDao>().To<InsuranceCoverageMaximumDao>();
            // The interface is named with its full namespace so the binding is for
            // Pelnero.Common.DataAccess.IProcedureCodeDao; a constructor asking for a same-named
            // interface from another namespace would not be served by it.
            Kernel.Bind<Pelnero.Common.DataAccess.IProcedureCodeDao>().To<ProcedureCodeDao>();
            Kernel.Bind<IConnectionDao>().To<ConnectionDao>();
            Kernel.Bind<IInsuranceService>().To<InsuranceService>();
            // ICoveragesTableDao is served by InsuranceCoverageDao, a class not named after the
            // interface.
            Kernel.Bind<ICoveragesTableDao>().To<InsuranceCoverageDao>();
            Kernel.Bind<IParticipatingProvidersUseCase>().To<ParticipatingProvidersUseCase>();
            Kernel.Bind<IPaymentTableDao>().To<PaymentTableDao>();
            Kernel.Bind<IClaimDao>().To<ClaimDao>();
        }
    }
}
