/*
 * MVVM view for the multi-status display; AddStatus takes a status and count and returns an int.
 */
using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements
{
    public interface IMultiStatusView : IView<MultiStatusViewModel>
    {
        bool IsShowing { get; set; }
        int AddStatus(string status, int count);
    }
}
