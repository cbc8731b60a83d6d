/*
 * Relays each status update to the view model given by SetViewModel. Until one is set, or after
 * null is set, updates are dropped without error.
 */
using Pelnero.Common.Entities;

namespace Pelnero.DorroRix.Core.PaymentAgreements {
    public class UpdateStatusPresenter : IUpdateStatusPresenter, IUpdateStatus {

        private IUpdateStatusViewModel updateStatusViewModel;

        public void SetViewModel(IUpdateStatusViewModel updateStatusViewModel) {
            this.updateStatusViewModel = updateStatusViewModel;
        }

        public void Update(int key, Pelnero.Common.Entities.ProcessStatus processStatus, string message) {
            updateStatusViewModel?.Update(key, processStatus, message);
        }
    }
}
