/*
 * Exposes a message body's payload as a read-only string.
 */
namespace UpdateManager.Core.Communication.Envelopes
{
    public interface IMessageBody
    {
        string Content { get; }
    }
}
