/*
 * Supplies ClaimsSubmissionDataController instances through the Ninject-based factory base,
 * binding IClaimsSubmissionDataView to ClaimsSubmissionDataViewDialog so the controller's view
 * dependency resolves to that dialog.
 */
using ClaimsApi.Business;
using ClaimsApi.Business_Interfaces;
using ClaimsApi.Wpf;
using Brivino.Core;

namespace Pelnero.Common.Main
{

    public class ClaimsSubmissionDataControllerFactory : Pelnero.Common.Main.Factories.NinjectFactory<ClaimsSubmissionDataController>, IFactory<ClaimsSubmissionDataController>
    {
        protected override void Configure()
        {
            Kernel.Bind<IClaimsSubmissionDataView>().To<ClaimsSubmissionDataViewDialog>();
        }
    }


}
