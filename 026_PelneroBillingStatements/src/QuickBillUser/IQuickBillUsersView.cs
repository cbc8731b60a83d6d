using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.QuickBillUser
{
    /// <summary>The QuickBill users window.</summary>
    public interface IQuickBillUsersView : IView<QuickBillUsersViewModel>
    {
    }
}
