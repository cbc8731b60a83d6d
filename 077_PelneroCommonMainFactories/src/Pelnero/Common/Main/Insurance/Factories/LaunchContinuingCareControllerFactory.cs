/*
 * Binds only ILaunchContinuingCareService. The concrete LaunchContinuingCareController needs no
 * binding of its own for Ninject to build it, and InsuranceIOCContainer installs this factory as
 * its Factory.
 */
using Pelnero.Common.DataAccess;
using Pelnero.Common.Main.Factories;
using Brivino.Core;
using InsuranceCoverage;
using InsuranceCoverage.Controllers;
using InsuranceCoverage.Interfaces;

namespace Pelnero.Common.Main.Insurance.Factories
{
    public class LaunchContinuingCareControllerFactory : NinjectFactory<LaunchContinuingCareController>, IFactory<LaunchContinuingCareController>
    {
        protected override void Configure()
        {
            Kernel.Bind<ILaunchContinuingCareService>().To<LaunchContinuingCareService>();
        }
    }
}
