/*
 * Declares one operation, CloseView, for closing a view.
 */
namespace Brivino.Gui.Mvvm
{
    public interface IClosable
    {
        void CloseView();
    }
}
