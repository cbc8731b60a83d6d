/*
 * Drives a status window through a StatusViewModel. Initialize must run before Show or Close,
 * since it builds the view from the static Factory and attaches it as the view model's invoker.
 * Update only changes the bound Status text.
 */
namespace Pelnero.BillingStatements.Status
{
    using System.Threading;
    using Pelnero.BillingStatements.Entities;
    using Brivino.Gui.Mvvm;
    using Brivino.Core;

    public class StatusPresenter : IStatusPresenter
    {
        private readonly StatusViewModel statusViewModel;
        private IStatusView statusView;
        public static IFactory<IStatusView> Factory { get; set; }

        public StatusPresenter()
        {
            statusViewModel = new StatusViewModel(null);
        }

        public void Initialize()
        {
            MakeAndAssignView();
        }

        public void Show()
        {
            statusView.View(statusViewModel);
        }

        private void MakeAndAssignView()
        {
            statusView = Factory.Make();
            statusViewModel.SetInvoker(statusView);
        }

        public void Update(string status)
        {
            statusViewModel.Status = status;
        }

        public void Close()
        {
            // Blocks, with no timeout, until the view reports it is showing, then closes it; a
            // Close issued right after Show therefore waits for the window to appear.
            SpinWait.SpinUntil(() => statusViewModel != null && statusView.IsShowing);
            statusView.CloseView();
        }
    }
}
