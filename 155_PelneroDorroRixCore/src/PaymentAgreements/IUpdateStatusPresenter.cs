/*
 * A status updater that is given its view model through SetViewModel.
 */
namespace Pelnero.DorroRix.Core.PaymentAgreements
{
    public interface IUpdateStatusPresenter : IUpdateStatus
    {
        void SetViewModel(IUpdateStatusViewModel updateStatusViewModel);
    }
}
