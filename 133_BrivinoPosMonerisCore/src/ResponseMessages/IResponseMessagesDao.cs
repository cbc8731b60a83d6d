/*
 * Contract for loading the set of response messages.
 */
namespace Brivino.Pos.Moneris.Core.ResponseMessages
{
    public interface IResponseMessagesDao
    {
        ResponseMessages Load();
    }
}
