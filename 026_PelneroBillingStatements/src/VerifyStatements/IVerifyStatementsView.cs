using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.VerifyStatements
{
    /// <summary>The verify statements window (219's VerifyStatementsView).</summary>
    public interface IVerifyStatementsView : IView<VerifyStatementsViewModel>
    {
    }
}
