using BRIVINO.Interfaces.Voice;

namespace Pelnero.Common.Helpers
{
    public static partial class RallatoMessageBox
    {
        /// <summary>The host's voice provider, handed in by a module that has one; null without voice.</summary>
        public static IVoiceProvider VoiceProvider { get; private set; }

        public static void InjectVoiceProvider(IVoiceProvider provider)
        {
            VoiceProvider = provider;
        }
    }
}
