/*
 * Two Ninject-based factories share this file, one for the claims manager controller and one for
 * its loader controller. The manager factory binds only the view. The loader factory binds the
 * claim notes, claim manager, claim status, connection and provider DAOs.
 */
using ClaimsApi.Dao;
using ClaimsApi.Dao.ClaimStatus;
using ClaimsApi.Dao_Interfaces;
using ClaimsApi.Dao_Interfaces.ClaimStatus;
using ClaimsManager.Core;
using ClaimsManager.DataAccess;
using ClaimsManager.UI;
using Pelnero.DataAccess.Faircom;
using Rallato.Persist.Common;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories.ClaimsApi
{
    internal class ClaimsManagerControllerFactory : NinjectFactory<ClaimsManagerController>, IFactory<ClaimsManagerController>
    {
        protected override void Configure()
        {
            // The view is the only binding this factory registers.
            Kernel.Bind<IClaimsManagerView>().To<ClaimsManagerView>();
        }
    }
    /// <summary>
    /// Loader factory, kept separate from the manager factory so each controller's kernel gets its
    /// own bindings.
    /// </summary>
    public class ClaimsManagerLoaderControllerFactory : NinjectFactory<ClaimsManagerLoaderController>, IFactory<ClaimsManagerLoaderController>
    {
        protected override void Configure()
        {
            Kernel.Bind<IClaimNotesDAO>().To<ClaimNotesDAO>();
            Kernel.Bind<IClaimManagerDAO>().To<DataClaimManagerDao>();
            Kernel.Bind<IClaimStatusDao>().To<ClaimStatusDao>();
            Kernel.Bind<IConnectionDao>().To<ConnectionDao>();
            Kernel.Bind<IProviderDao>().To<ProviderDao>();
        }
    }
}
