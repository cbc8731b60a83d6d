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
        /// <summary>The application and window that registered with the engine.</summary>
        public string ApplicationName { get; private set; }

        public Form Owner { get; private set; }

        public void InitializeVoice(string applicationName, Form owner)
        {
            ApplicationName = applicationName;
            Owner = owner;
        }

        public void CloseVoice()
        {
            Owner = null;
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
