using Brivino.Gui.Mvvm;
using Pelnero.BillingStatements.Entities;

namespace Pelnero.BillingStatements.ErrorMessage
{
    /// <summary>The billing statement error dialog.</summary>
    public interface IBillingStatementErrorDialogView : IView<BillingStatementErrorViewModel>
    {
    }
}
