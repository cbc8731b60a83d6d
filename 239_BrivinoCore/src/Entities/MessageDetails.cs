/*
 * Carries the title, message text and action step that IMessagePresenter methods take and display.
 */
namespace Brivino.Core.Entities
{
    public class MessageDetails
    {
        public string Message { get; set; }
        public string ActionStep { get; set; }
        public string Title { get; set; }
    }
}
