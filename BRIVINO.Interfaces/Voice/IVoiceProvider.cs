namespace BRIVINO.Interfaces.Voice
{
    /// <summary>
    /// The voice engine that the host program hands to a module's voice extension.
    /// </summary>
    public interface IVoiceProvider
    {
        /// <summary>True once the speech engine is up; voice extensions are created only then.</summary>
        bool VoiceIsInitialized();

        /// <summary>The speech engine: commands sent to it, phrases spoken.</summary>
        IVoice Voice { get; }

        /// <summary>Brings a module's window to the front when the user speaks to it.</summary>
        void ActivateWindow(System.IntPtr handle);
    }
}
