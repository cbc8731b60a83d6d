namespace PritaRex.WebSocketClient
{
    /// <summary>
    /// Turns a protocol frame into its text form and back; StompMessageSerializer implements it.
    /// </summary>
    public interface IStompMessageSerializer
    {
        string Serialize(StompMessage message);

        StompMessage Deserialize(string message);
    }
}
