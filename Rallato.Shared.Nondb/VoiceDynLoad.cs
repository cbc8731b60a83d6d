using BRIVINO.Interfaces.Voice;

namespace Rallato.Shared.Nondb
{
    /// <summary>
    /// The voice provider that the host program (the chart) injects for the modules' voice
    /// extensions. With none injected, no speech engine runs: the provider reports that voice is
    /// not initialized, so the forms add no voice extension.
    /// </summary>
    public static partial class VoiceDynLoad
    {
        private static IVoiceProvider01 _vp;

        public static IVoiceProvider01 vp
        {
            get { return _vp ?? NoVoice.Instance; }
        }

        public static void InjectVoiceProvider(IVoiceProvider01 provider)
        {
            _vp = provider;
        }

        private sealed class NoVoice : IVoiceProvider01
        {
            public static readonly NoVoice Instance = new NoVoice();

            public bool VoiceIsInitialized()
            {
                return false;
            }

            public IVoice Voice
            {
                get { return null; }
            }

            public void ActivateWindow(System.IntPtr handle)
            {
            }

            public bool SupportVoiceProInterface01()
            {
                return false;
            }
        }
    }
}
