/*
 * Drives a multi-status dialog. Initialize must run before Show, Add or Close, because it makes
 * the view through the static Factory and passes it to the view model as its invoker. Add
 * registers a status with its total on the view, and Increment advances one entry by key. Close
 * waits until the view reports it is showing, then runs the view model's close command.
 */
using System.Threading;
using Pelnero.BillingStatements.Submission;
using Brivino.Core;

namespace Pelnero.BillingStatements
{
    public class MultiStatusPresenter : IMultiStatusPresenter
    {
        public static IFactory<IMultiStatusView> Factory { get; set; }

        private readonly MultiStatusViewModel multiStatusViewModel;
        private IMultiStatusView multiStatusView;

        public MultiStatusPresenter()
        {
            multiStatusViewModel = new MultiStatusViewModel(multiStatusView);
        }

        public void Initialize()
        {
            MakeAndAssignView();
        }

        public void Show()
        {
            multiStatusView.View(multiStatusViewModel);
        }

        private void MakeAndAssignView()
        {
            multiStatusView = Factory.Make();
            multiStatusViewModel.SetInvoker(multiStatusView);
        }

        public void Increment(int key)
        {
            multiStatusViewModel.Increment(key);
        }

        public void Close()
        {
            SpinWait.SpinUntil(() => multiStatusViewModel != null && multiStatusView.IsShowing);
            multiStatusViewModel.CloseCommand.Execute(multiStatusView);
        }

        public int Add(string status, int total)
        {
            return multiStatusView.AddStatus(status, total);
        }
    }
}
