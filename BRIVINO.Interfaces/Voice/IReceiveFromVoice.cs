namespace BRIVINO.Interfaces.Voice
{
    /// <summary>
    /// A module's voice extension: the voice engine calls it back with the return code of the
    /// command or window event that it recognized in the extension's context.
    /// </summary>
    public interface IReceiveFromVoice
    {
        void ReceiveCommand(string Context, long RetCode, string RecognizedText);
    }
}
