/*
 * Ninject module that registers the credit card transaction receipt presenter, its WinForms view,
 * and the feature flipper service with its DAO. A kernel that loads it can then resolve the
 * presenter along with these collaborators.
 */
using Pelnero.Common.DataAccess;
using Brivino.Pos.Core.CreditCardTransactionReceipt;
using Brivino.Pos.Core.FeatureFlipper;
using Brivino.Pos.Gui.WinForms;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories.Bindings
{
    public class CreditCardTransactionReceiptPresenterBindings : NinjectModule
    {
        public override void Load()
        {
            Bind<IPosFeatureFlipperDao>().To<FeatureFlipperDao>();
            Bind<IPosFeatureFlipperService>().To<FeatureFlipperService>();
            Bind<ICreditCardTransactionReceiptView>().To<CreditCardTransactionReceiptView>();
            Bind<ICreditCardTransactionReceiptPresenter>().To<CreditCardTransactionReceiptPresenter>();
        }
    }
}
