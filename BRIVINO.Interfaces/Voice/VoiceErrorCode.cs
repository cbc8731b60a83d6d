namespace BRIVINO.Interfaces.Voice
{
    /// <summary>
    /// The return codes with which the voice engine calls a voice extension back for its window
    /// (ReceiveCommand): send the commands again, bring the window forward, the commands were unloaded.
    /// </summary>
    public enum VoiceErrorCode : long
    {
        VOICEERR_SENDCMD = 3,
        VOICEERR_SHOW_WIN = 7,
        VOICEERR_UNLOAD = 8,
    }
}
