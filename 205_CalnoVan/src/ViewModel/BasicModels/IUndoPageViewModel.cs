/*
 * Lets a page view model expose a command for undoing setup.
 */
using System.Windows.Input;

namespace CalnoVan.ViewModel.BasicModels
{
    public interface IUndoPageViewModel
    {
        ICommand UndoSetupCommand { get; } 
    }
}
