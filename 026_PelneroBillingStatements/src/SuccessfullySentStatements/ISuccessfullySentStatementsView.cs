using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.SuccessfullySentStatements
{
    /// <summary>The window listing the statements that were sent.</summary>
    public interface ISuccessfullySentStatementsView : IView<SuccessfullySentStatementsViewModel>
    {
    }
}
