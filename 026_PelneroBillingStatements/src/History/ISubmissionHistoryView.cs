using Brivino.Gui.Mvvm;

namespace Pelnero.BillingStatements.History
{
    /// <summary>The submission history window (219's SubmissionHistoryView).</summary>
    public interface ISubmissionHistoryView : IView<SubmissionHistoryViewModel>
    {
    }
}
