/*
 * Settings view that exposes one display-credit-amount flag and is aware of its presenter.
 */
using Rallato.Common.MVPCore;

namespace Rallato.AccountAPI.Settings.Views
{
    public interface IFamilyPortionOfBalanceView : IView, IPresenterAware<IPresenter<IFamilyPortionOfBalanceView>>
    {
        bool IsDisplayCreditAmountEnabled { get; set; }
    }
}
