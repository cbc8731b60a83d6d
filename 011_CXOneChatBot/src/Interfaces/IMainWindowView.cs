/*
 * Lets a view model be attached to a window through DataContext.
 */
namespace CXOneChatBot.Interfaces
{
    internal interface IMainWindowView
    {
        object DataContext { get; set; }
    }
}
