using System;
using System.Windows.Forms;
using BRIVINO.Interfaces.Voice;

namespace Rallato.Shared.Nondb
{
    /// <summary>
    /// The voice provider that a module creates to hand its commands on to the workstation's speech
    /// engine, an outside program that is not part of the suite and not rebuilt. No engine runs here:
    /// the provider never reports voice as initialized, so no vocabulary is sent and Voice is null.
    /// </summary>
    public class PassthroughVoiceProvider : IVoiceProvider01
    {
        /// <summary>Registers the application's window with the engine; with no engine there is nothing to register.</summary>
        public void InitializeVoice(string applicationName, Form owner)
        {
        }

        public void CloseVoice()
        {
        }

        public bool VoiceIsInitialized()
        {
            return false;
        }

        public IVoice Voice
        {
            get { return null; }
        }

        public void ActivateWindow(IntPtr handle)
        {
        }

        public bool SupportVoiceProInterface01()
        {
            return true;
        }
    }
}
