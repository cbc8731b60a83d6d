/*
 * Shows a view model through View or ViewModeless; contravariant in TViewModel.
 */
namespace Brivino.Gui.Mvvm
{
    public interface IViewable<in TViewModel>
    {
        void View( TViewModel vm );
        void ViewModeless( TViewModel vm );
    }
}
