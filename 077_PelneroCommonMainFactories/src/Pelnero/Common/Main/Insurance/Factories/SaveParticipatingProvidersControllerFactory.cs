/*
 * Registers the data-access and service bindings for a SaveParticipatingProvidersController. These
 * are the same eleven bindings that ParticipatingProviderControllerFactory makes, without its
 * presenter, view and use case. The two lists are kept separately, so a new dependency of a shared
 * DAO or of InsuranceService has to be added to both.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Main.Factories;
using Pelnero.DataAccess.Faircom;
using Brivino.Core;
using InsuranceCoverage;
using InsuranceCoverage.Controllers;
using InsuranceCoverage.Dao;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Services;
using InsuranceCoverage.UseCases;
using Rallato.Persist.Common;

namespace Pelnero.Common.Main.Insurance.Factories
{
    public class SaveParticipatingProvidersControllerFactory : NinjectFactory<SaveParticipatingProvidersController>, IFactory<SaveParticipatingProvidersController>
    {
        protected override void Configure()
        {
            Kernel.Bind<IParticipatingProvidersDao>().To<ParticipatingProvidersDao>();
            Kernel.Bind<IInsuranceWithPatientDao>().To<InsuranceWithPatientDao>();
            Kernel.Bind<IInsuranceExceptionsDao>().To<InsuranceExceptionsDao>();
            Kernel.Bind<IInsuranceCoverageDeductibleDao>().To<InsuranceCoverageDeductibleDao>();
            Kernel.Bind<IInsuranceCoverageMaximumsDao>().To<InsuranceCoverageMaximumDao>();
            // Fully qualified so the binding is for Pelnero.Common.DataAccess.IProcedureCodeDao
            // and not a same-named interface from another imported namespace.
            Kernel.Bind<Pelnero.Common.DataAccess.IProcedureCodeDao>().To<ProcedureCodeDao>();
            Kernel.Bind<IConnectionDao>().To<ConnectionDao>();
            Kernel.Bind<IInsuranceService>().To<InsuranceService>();
            Kernel.Bind<ICoveragesTableDao>().To<InsuranceCoverageDao>();
            Kernel.Bind<IPaymentTableDao>().To<PaymentTableDao>();
            Kernel.Bind<IClaimDao>().To<ClaimDao>();
        }
    }
}
