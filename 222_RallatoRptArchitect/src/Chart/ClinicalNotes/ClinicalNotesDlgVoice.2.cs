/*
 * Exposes the clinical notes print dialog to a voice provider. The constructor builds one command
 * list: OK, Cancel and three toggles that hide patient details. SendVocab and UnloadVocab pass
 * that list to the provider with an activated or a deactivated code, and ReceiveCommand reacts to
 * the provider's notifications. InjectVoiceSend and InjectClinicalNotesDlg must both be called
 * before vocabulary is sent or any command is handled, because those paths use the injected
 * provider and form without checking them.
 */
using BRIVINO.Interfaces.Voice;

namespace Rallato.RptArchitect.Chart.ClinicalNotes
{
    public class ClinicalNotesDlgVoice : IReceiveFromVoice
    {
        /// <summary>
        /// SendVocab and UnloadVocab both use this list, so registering and unloading always cover
        /// the same set of commands.
        /// </summary>
        readonly CommandList _CmdLst = new CommandList();
 
        /// <summary>
        /// Each field holds the id that CommandList.Add returned for its command, and each is
        /// assigned once in the constructor.
        /// </summary>
        readonly long eOK, eCancel, eHidePatientSSN, eHidePatientChartNumber, eHidePatientBirthday;

        private IVoiceProvider _vp;
        private ClinicalNotesDlg _ViewForm;


        public ClinicalNotesDlgVoice()
        {
            eOK = _CmdLst.Add(new Command(new VocabItem((long) VoiceRC.OK, "OK"), nameof(Voice_OK)));
            eCancel = _CmdLst.Add(new Command(new VocabItem((long)VoiceRC.Cancel, "Cancel"), nameof(Voice_Cancel)));
            // The region is read once, at construction, so the phrasing of the SSN command is
            // fixed for this instance: Canada gets SIN wording and other regions get Social
            // Security wording. Both branches use the same return code and handler.
            if(Rallato.Common.BussinessRegionGetter.BusinessRuleRegion == Rallato.Common.EBusinessRuleRegion.Canada)
            {
                eHidePatientSSN = _CmdLst.Add(new Command(new VocabItem((long)VoiceRC.HidePatientSSN, 
                "Hide Patient SIN", 
                "Hide Patient SIN <[opt] Number>"
                ), nameof(Voice_HidePatientSSN)));
            }
            else
            {
                eHidePatientSSN = _CmdLst.Add(new Command(new VocabItem((long)VoiceRC.HidePatientSSN, 
                "Hide Patient Social [Security Number]", 
                "Hide Patient Social <[opt] Security Number>"
                ), nameof(Voice_HidePatientSSN)));
            }

            eHidePatientChartNumber = _CmdLst.Add(new Command(new VocabItem((long) VoiceRC.HidePatientChartNumber, "Hide Patient Chart Number"), nameof(Voice_HidePatientChartNumber)));
            eHidePatientBirthday = _CmdLst.Add(new Command(new VocabItem((long) VoiceRC.HidePatientBirthday, "Hide Patient Birthday"), nameof(Voice_HidePatientBirthday)));
        }

        public void InjectVoiceSend(IVoiceProvider vp)
        {
            _vp = vp;
        }

        public void InjectClinicalNotesDlg(ClinicalNotesDlg cnd)
        {
            _ViewForm = cnd;
        }

        public void SendVocab(object sender, System.EventArgs e)
        {
            // Registers the command list under the dialog's context with the activated code.
            // UnloadVocab differs only in sending the deactivated code.
            _vp.Voice.SendCommand("Print Clinical Notes", this, "PrintClinicalNotes", (long)VoiceRC.onFormActivated, _CmdLst);
        }

        public void UnloadVocab(object sender, System.EventArgs e)
        {
            _vp.Voice.SendCommand("Print Clinical Notes", this, "PrintClinicalNotes", (long)VoiceRC.onFormDeActivated, _CmdLst);
        }

        public void ReceiveCommand(string Context, long RetCode, string RecognizedText)
        {
            // Only the activated and activate-window codes are handled here; any other code falls
            // through the switch and is ignored.
            switch(RetCode)
            {
                case (long) VoiceRC.onFormActivated:
                    SendVocab(this, null);
                    break;
                case (long) VoiceRC.onActivateWindow:
                    // Uses the injected form's window handle, so the form must be injected before
                    // this notification arrives.
                    _vp.ActivateWindow( _ViewForm.Handle);
                    break;

            }
        }

        /// <summary>
        /// Codes 100 to 104 tag the vocabulary items, while the lower codes are notifications sent
        /// with SendCommand or received in ReceiveCommand.
        /// </summary>
        enum VoiceRC : long
        {
            onFormActivated=3,
            onActivateWindow=7,
            onFormDeActivated=8,
            OK=100,
            Cancel=101,
            HidePatientSSN=102,
            HidePatientChartNumber=103,
            HidePatientBirthday=104
        }


        public bool Voice_OK(Command vri, string Context, string RecogTxt)
        {
            // Calls the button's click handler with the form as sender and null event args, so a
            // spoken OK and a clicked OK take the same path. It returns true, unlike the toggle
            // handlers.
            _ViewForm.OkButton_Click(_ViewForm, null);
            return true;
        }

        public bool Voice_Cancel(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.BtnCancel_Click(_ViewForm, null);
            return true;
        }

        public bool Voice_HidePatientSSN(Command vri, string Context, string RecogTxt)
        {
            // The flag is flipped before speaking, so the phrase reports the new state; a field
            // that was hidden gets "Show". The region is checked again on each call so that the
            // spoken wording matches the command's wording.
            _ViewForm.HidePatientSSN = !_ViewForm.HidePatientSSN;
            if(Rallato.Common.BussinessRegionGetter.BusinessRuleRegion == Rallato.Common.EBusinessRuleRegion.Canada)
            {
                _vp.Voice.Speak((_ViewForm.HidePatientSSN ? "Hide" : "Show") + " Patient Social Insurance Number");
            }
            else
            {
                _vp.Voice.Speak((_ViewForm.HidePatientSSN ? "Hide" : "Show") + " Patient Social Security Number");
            }
            
            return false;
        }

        public bool Voice_HidePatientChartNumber(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.HidePatChartNumber = !_ViewForm.HidePatChartNumber;
            // Same pattern as the SSN toggle: flip the flag, then announce the resulting state.
            _vp.Voice.Speak((_ViewForm.HidePatChartNumber ? "Hide" : "Show") + " Patient Chart Number");
            return false;
        }
        public bool Voice_HidePatientBirthday(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.HidePatientBirthday = !_ViewForm.HidePatientBirthday;
            _vp.Voice.Speak((_ViewForm.HidePatientBirthday ? "Hide" : "Show") + " Patient Birthday");
            return false;
        }
    }
}
