/*
 * Declares a sidebar view model contract exposing a title that can be read and set.
 */
namespace UpdateManager.Shell.ViewModel.Interfaces
{
    public interface ISideBarViewModel
    {
        string Title { get; set; }
    }
}
