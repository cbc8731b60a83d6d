/*
 * Asks the load use case to open the merchant site. The static Factory is a settable hook that
 * this class never assigns.
 */
using Brivino.Core;

namespace Brivino.Pos.Core.MerchantSite
{
    public class LoadMerchantSiteController
    {
        readonly ILoadMerchantSiteUseCase loadMerchantSiteUseCase;

        public static IFactory<LoadMerchantSiteController> Factory { get; set; }

        public LoadMerchantSiteController(ILoadMerchantSiteUseCase loadMerchantSiteSiteUseCase)
        {
            // The constructor parameter name differs from the field name, but it is the same use
            // case.
            loadMerchantSiteUseCase = loadMerchantSiteSiteUseCase;
        }

        public void LoadMerchantSite()
        {
            loadMerchantSiteUseCase.Load();
        }
    }
}
