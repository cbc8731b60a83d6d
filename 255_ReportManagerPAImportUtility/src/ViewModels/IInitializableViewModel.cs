using System.Windows.Input;

namespace ReportManager.PAImportUtility.ViewModels
{
    /// <summary>
    /// A page whose view runs these commands once its data context is set (StartView).
    /// </summary>
    public interface IInitializableViewModel
    {
        ICommand InitCommand { get; }
        ICommand PreviousRunHandleCommand { get; }
    }
}
