/*
 * Links the voice provider to the dialog: SendVocab and UnloadVocab load and unload the dialog's
 * grammar, and OnVoice turns the "ShowOKDialog" action into a call to the dialog's OK handler,
 * which runs the same validation as a click. Both Inject methods must be called before any of
 * these handlers run, because the fields start out null.
 */
using System;
using Rallato.Shared.Nondb;
using BRIVINO.Interfaces.Voice;
using System.Windows.Forms;

namespace Rallato.RptArchitect.Chart.ClinicalNotes
{
    public class ClinicalNotesDlgVoice
    {
        public ClinicalNotesDlgVoice()
        {
        }

        public void SendVocab(Object sender, EventArgs e)
        {
            m_vs.LoadGrammarFile(Grammar.ClinicalNotesDlg, m_voice);
        }

        public void UnloadVocab(Object sender, EventArgs e)
        {
            m_vs.UnloadGrammar(Grammar.ClinicalNotesDlg);
        }

        public void InjectVoiceSend(IVoiceProvider v)
        {
            m_vs = v;
        }

        public void InjectClinicalNotesDlg(ClinicalNotesDlg f)
        {
            m_voice = f;
        }

        /// <summary>
        /// Any action other than "ShowOKDialog" is ignored.
        /// </summary>
        public void OnVoice(Pair grammarPhrasePair)
        {
            switch (grammarPhrasePair.Action)
            {
                case "ShowOKDialog":
                    m_voice.OkButton_Click(new Object(), EventArgs.Empty);
                    break;
                default:
                    break;
            }
        }

        private IVoiceProvider m_vs;
        private ClinicalNotesDlg m_voice;
    }
}
