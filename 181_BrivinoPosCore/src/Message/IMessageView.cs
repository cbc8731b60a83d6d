using Brivino.Gui.Mvvm;

namespace Brivino.Pos.Core.Message
{
    /// <summary>
    /// View that shows a message box and stores the chosen button in the view model.
    /// </summary>
    public interface IMessageView : IView<MessageViewModel>
    {
    }
}
