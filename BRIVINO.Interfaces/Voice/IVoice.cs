namespace BRIVINO.Interfaces.Voice
{
    /// <summary>The speech engine of the host program's voice provider.</summary>
    public interface IVoice
    {
        /// <summary>Loads (or, by the return code, unloads) a form's commands under its context name.</summary>
        void SendCommand(string context, IReceiveFromVoice receiver, string name, long retCode, CommandList commands);

        void Speak(string text);
    }
}
