/*
 * Binds IDisplayMessageBoxPresenter to DisplayMessageBoxPresenter; InsuranceIOCContainer installs
 * an instance of this factory as DisplayMessageBoxPresenter.Factory.
 */
using Pelnero.Common.Main.Factories;
using Brivino.Core;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Presenters;

namespace Pelnero.Common.Main.Insurance.Factories
{
    public class DisplayMessageBoxPresenterFactory : NinjectFactory<IDisplayMessageBoxPresenter>, IFactory<IDisplayMessageBoxPresenter>
    {
        protected override void Configure()
        {
            Kernel.Bind<IDisplayMessageBoxPresenter>().To<DisplayMessageBoxPresenter>();
        }
    }
}
