/*
 * Side bar view model whose only content is a settable Title that defaults to "How To".
 */
using UpdateManager.Shell.ViewModel.BaseClasses;
using UpdateManager.Shell.ViewModel.Interfaces;

namespace UpdateManager.Shell.ViewModel
{
    public class HowToViewModel : BaseViewModel, ISideBarViewModel
    {
        public string Title { get; set; } = "How To";
        public HowToViewModel()
        { 
        }
    }
}
