/*
 * Settings view for auto prepayment allocation; providers are passed in through SetProviders
 * rather than a settable property.
 */
using System.Collections.Generic;
using Rallato.AccountAPI.Settings.Models;
using Rallato.Common.MVPCore;

namespace Rallato.AccountAPI.Settings.Views
{
    public interface IAutoPrepaymentAllocationView : IView, IPresenterAware<IPresenter<IAutoPrepaymentAllocationView>>
    {
        bool IsPrepaymentAllocationEnabled { get; set; }
        IProviderModel AutoPrepaymentAllocationProvider { get; set; }
        void SetProviders(IList<IProviderModel> providers);
    }
}
