namespace BRIVINO.Interfaces.Voice
{
    /// <summary>
    /// The voice engine that the host program hands to a module's voice extension.
    /// </summary>
    public interface IVoiceProvider
    {
        /// <summary>True once the speech engine is up; voice extensions are created only then.</summary>
        bool VoiceIsInitialized();
    }
}
