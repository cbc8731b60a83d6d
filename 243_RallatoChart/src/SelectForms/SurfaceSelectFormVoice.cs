/*
 * Drives the surface selection dialog by voice. The constructor registers 28 spoken commands in
 * one CommandList, each naming a Voice_ handler method below, and keeps each returned index in a
 * field so that entry can be shown or hidden later. After InjectVoiceSend and
 * InjectSurfaceSelectForm have supplied the provider and the form, SendVocab and UnloadVocab first
 * refresh which commands are shown from the form's current state and then pass the whole list to
 * the provider. Each handler acts directly on the form or its selection controls: it closes the
 * dialog, toggles a surface check box or flips one pit or cusp flag.
 */
using System;
using BRIVINO.Interfaces.Voice;
using Rallato.Shared.Nondb;
using Rallato.Controls;
using Rallato.Common.Progress;

namespace Rallato.Chart.SelectForms
{
    /// <summary>
    /// Both injected references are still null after construction, so the two inject methods must
    /// run before any vocabulary is sent or any command arrives.
    /// </summary>
    public class SurfaceSelectFormVoice : IReceiveFromVoice
	{
		/// <summary>
		/// Holds every command; the int fields below are the indexes Add returned, and
		/// ActivateCurVocab uses them to reach single entries.
		/// </summary>
		CommandList _CmdLst;
		int eOK;
		int eCancel;
		int eUseForAll;
		int eClear;
		int eAdd;
		int eCuspPit;
        int eForOneProc;
        int eForSeparateProc;
        int eMesial;
		int eIncisal;
		int eOcclusal;
		int eIncisalOcclusal;
		int eDistal;
		int eLingual;
		int eFacial;
		int eBuccal;
		int eFacialBuccal;
		int eClassFive;
		int ePitMesial;
		int ePitMesiobuccal;
		int ePitMesiolingual;
		int ePitDistal;
		int ePitDistobuccal;
		int ePitDistolingual;
		int eCuspMesiobuccal;
		int eCuspMesiolingual;
		int eCuspDistobuccal;
		int eCuspDistoLingual;

		IVoiceProvider _vp;
		SurfaceSelectForm _ViewForm;

		public SurfaceSelectFormVoice()
		{
			_CmdLst = new CommandList();
			// Vocabulary ids are assigned in registration order starting at 100, so the 28
			// commands take ids 100 through 127; inserting a command shifts the id of every
			// command after it.
			long vctx = 100;
			eOK = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "OK"), "Voice_OK"));
			eCancel = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Cancel"), "Voice_Cancel"));
			eUseForAll = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Use For All"), "Voice_UseForAll"));
			eClear = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Clear"), "Voice_Clear"));
			eAdd = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Add"), "Voice_Add"));
			eCuspPit = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Cusps/Pits", "Cusps", "Pits", "Cusps Pits"), "Voice_CuspPit"));
            eForOneProc = _CmdLst.Add(new Command(
                new VocabItem(vctx++, "For One Procedure", "For One Proc.", "For One Procedure"), "Voice_ForOneProc"));
            eForSeparateProc = _CmdLst.Add(new Command(
                new VocabItem(vctx++, "For Separate Proc.", "For Separate Proc.", "For Separate Procedures"), "Voice_ForSeparateProc"));
            eMesial = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Mesial"), "Voice_Mesial"));
            // Incisal, Occlusal and Incisal/Occlusal are three phrases for one action: all three
            // name Voice_IncisalOcclusal, which toggles the same check box.
            eIncisal = _CmdLst.Add(new Command(
		        new VocabItem(vctx++, "Incisal"), "Voice_IncisalOcclusal"));
            eOcclusal = _CmdLst.Add(new Command(
		        new VocabItem(vctx++, "Occlusal"), "Voice_IncisalOcclusal"));
            eIncisalOcclusal = _CmdLst.Add(new Command(
		        new VocabItem(vctx++, "Incisal/Occlusal", "Incisal Occlusal"), "Voice_IncisalOcclusal"));
            eDistal = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Distal"), "Voice_Distal"));
			eLingual = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Lingual"), "Voice_Lingual"));
            // Facial, Buccal and Facial/Buccal likewise all name Voice_FacialBuccal and toggle one
            // check box.
            eFacial = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Facial"), "Voice_FacialBuccal"));
            eBuccal = _CmdLst.Add(new Command(
                new VocabItem(vctx++, "Buccal"), "Voice_FacialBuccal"));
            eFacialBuccal = _CmdLst.Add(new Command(
		        new VocabItem(vctx++, "Facial/Buccal", "Facial Buccal"), "Voice_FacialBuccal"));
            eClassFive = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Class Five"), "Voice_ClassFive"));
			ePitMesial = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Pit Mesial"), "Voice_PitMesial"));
			ePitMesiobuccal = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Pit Mesiobuccal"), "Voice_PitMesiobuccal"));
			ePitMesiolingual = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Pit Mesiolingual"), "Voice_PitMesiolingual"));
			ePitDistal = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Pit Distal"), "Voice_PitDistal"));
			ePitDistobuccal = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Pit Distobuccal"), "Voice_PitDistobuccal"));
			ePitDistolingual = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Pit Distolingual"), "Voice_PitDistolingual"));
			eCuspMesiobuccal = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Cusp Mesiobuccal"), "Voice_CuspMesiobuccal"));
			eCuspMesiolingual = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Cusp Mesiolingual"), "Voice_CuspMesiolingual"));
			eCuspDistobuccal = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Cusp Distobuccal"), "Voice_CuspDistobuccal"));
			eCuspDistoLingual = _CmdLst.Add(new Command(
				new VocabItem(vctx++, "Cusp DistoLingual"), "Voice_CuspDistoLingual"));
		}

		/// <summary>
		/// Must be called before SendVocab, UnloadVocab or any handler that speaks, since they all
		/// go through this provider.
		/// </summary>
		internal void InjectVoiceSend(IVoiceProvider vp)
		{
			_vp = vp;
		}

		/// <summary>
		/// Supplies the form every handler and ActivateCurVocab act on.
		/// </summary>
		internal void InjectSurfaceSelectForm(SurfaceSelectForm ssf)
		{
			_ViewForm = ssf;
		}


		#region IReceiveFromVoice Members

		/// <summary>
		/// Only return codes 3 and 7 are handled and any other code is ignored: 3 rebuilds and
		/// resends the vocabulary, and 7 asks the provider to activate the form's window.
		/// </summary>
		public void ReceiveCommand(string Context, long RetCode, string RecognizedText)
		{
			switch (RetCode)
			{
				case 3:
					SendVocab(_ViewForm, null);
					break;
				case 7:
					_vp.ActivateWindow(_ViewForm.Handle);
					break;
			}
		}

		#endregion

		/// <summary>
		/// Recomputes the Show flag of each conditional command from the form's state; commands not
		/// set here keep whatever Show value they already have.
		/// </summary>
		private void ActivateCurVocab()
		{
            _CmdLst[eCuspPit].Show = _ViewForm.ShowSRButton.Enabled;

            // Both posting commands start hidden, so they stay hidden whenever the control shows
            // no posting options.
            _CmdLst[eForOneProc].Show = false;
            _CmdLst[eForSeparateProc].Show = false;
            if (_ViewForm.SurfSelectionControl.ShowProcPostingOptions)
            {
                // Only the option that would change the current setting is offered: with the
                // option already True only For Separate Proc. is shown, with False only For One
                // Procedure is shown, and any other value shows both.
                _CmdLst[eForOneProc].Show = (_ViewForm.SurfSelectionControl.ProcedurePostingOption == ProcPostingOption.True ? false : true);
                _CmdLst[eForSeparateProc].Show = (ProcPostingOption.False == _ViewForm.SurfSelectionControl.ProcedurePostingOption ? false : true);
            }

			// Each pit and cusp command is shown only while the paint control reports that surface
			// as enabled.
			_CmdLst[ePitMesial].Show = _ViewForm.surfacePaintSelectionControl.isPaintSurfaceEnabled(
				ESurfaceRestorationFlags.MesialPit);
			_CmdLst[ePitMesiobuccal].Show = _ViewForm.surfacePaintSelectionControl.isPaintSurfaceEnabled(
				ESurfaceRestorationFlags.MesiobuccalPit);
			_CmdLst[ePitMesiolingual].Show = _ViewForm.surfacePaintSelectionControl.isPaintSurfaceEnabled(
				ESurfaceRestorationFlags.MesiolingualPit);
			_CmdLst[ePitDistal].Show = _ViewForm.surfacePaintSelectionControl.isPaintSurfaceEnabled(
				ESurfaceRestorationFlags.DistalPit);
			_CmdLst[ePitDistobuccal].Show = _ViewForm.surfacePaintSelectionControl.isPaintSurfaceEnabled(
				ESurfaceRestorationFlags.DistobuccalPit);
			_CmdLst[ePitDistolingual].Show = _ViewForm.surfacePaintSelectionControl.isPaintSurfaceEnabled(
				ESurfaceRestorationFlags.DistolingualPit);
			_CmdLst[eCuspMesiobuccal].Show = _ViewForm.surfacePaintSelectionControl.isPaintSurfaceEnabled(
				ESurfaceRestorationFlags.MesiobuccalCusp);
			_CmdLst[eCuspMesiolingual].Show = _ViewForm.surfacePaintSelectionControl.isPaintSurfaceEnabled(
				ESurfaceRestorationFlags.MesiolingualCusp);
			_CmdLst[eCuspDistobuccal].Show = _ViewForm.surfacePaintSelectionControl.isPaintSurfaceEnabled(
				ESurfaceRestorationFlags.DistobuccalCusp);
			_CmdLst[eCuspDistoLingual].Show = _ViewForm.surfacePaintSelectionControl.isPaintSurfaceEnabled(
				ESurfaceRestorationFlags.DistolingualCusp);
		}

		/// <summary>
		/// Visibility is refreshed before sending so the provider receives the list as it fits the
		/// form right now.
		/// </summary>
		public void SendVocab(object sender, EventArgs e)
		{
			ActivateCurVocab();
			_vp.Voice.SendCommand("Surface Select", this, "SurfaceSelect",
				3L, _CmdLst);
		}

		/// <summary>
		/// Sends the same refreshed list as SendVocab, with 8 in place of 3.
		/// </summary>
		public void UnloadVocab(object sender, EventArgs e)
		{
			ActivateCurVocab();
			_vp.Voice.SendCommand("Surface Select", this, "SurfaceSelect",
				8L, _CmdLst);
		}

		/// <summary>
		/// Runs the accept click handler before setting OK and closing, the same order a button
		/// press would follow.
		/// </summary>
		public bool Voice_OK(Command vri, string Context, string RecogTxt)
		{
			_ViewForm.acceptButton_Click(_ViewForm, null);
            _ViewForm.DialogResult = System.Windows.Forms.DialogResult.OK;
			_ViewForm.Close();
			return true;
		}


		public bool Voice_Cancel(Command vri, string Context, string RecogTxt)
		{
            _ViewForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			_ViewForm.Close();
			return true;
		}


		/// <summary>
		/// Runs the apply-all handler first, then closes the dialog with OK.
		/// </summary>
		public bool Voice_UseForAll(Command vri, string Context, string RecogTxt)
		{
			_ViewForm.ApplyAllButton_Click(_ViewForm, null);
            _ViewForm.DialogResult = System.Windows.Forms.DialogResult.OK;
			_ViewForm.Close();
			return true;
		}

        /// <summary>
        /// Only changes the posting option and leaves the dialog open; the two posting commands are
        /// not re-evaluated until the next SendVocab.
        /// </summary>
        public bool Voice_ForOneProc(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.SurfSelectionControl.ProcedurePostingOption = ProcPostingOption.True;

            return true;
        }

        public bool Voice_ForSeparateProc(Command vri, string Context, string RecogTxt)
        {
            _ViewForm.SurfSelectionControl.ProcedurePostingOption = ProcPostingOption.False;

            return true;
        }

        public bool Voice_Clear(Command vri, string Context, string RecogTxt)
		{
			_ViewForm.SurfSelectionControl.SurfacesString = string.Empty;
			return true;
		}

		public bool Voice_Add(Command vri, string Context, string RecogTxt)
		{
			_ViewForm.SurfSelectionControl.AddSelectedSurfacesToString();
			return true;
		}


		/// <summary>
		/// The vocabulary is resent after the click because the Show flags read
		/// ShowSRButton.Enabled and the paint control, which then reflect the form's state after
		/// the click; the recognized text is spoken back and false is returned, as in the other
		/// handlers that call Speak.
		/// </summary>
		public bool Voice_CuspPit(Command vri, string Context, string RecogTxt)
		{
			_ViewForm.ShowSRButton_Click(_ViewForm, null);
			this.SendVocab(null, null);
			_vp.Voice.Speak(RecogTxt);
			return false;
		}


		/// <summary>
		/// Each surface handler inverts its check box, so saying the same surface twice leaves it
		/// as it was.
		/// </summary>
		public bool Voice_Mesial(Command vri, string Context, string RecogTxt)
		{
			_ViewForm.SurfSelectionControl.MesialCheckEditor.Checked = !_ViewForm.SurfSelectionControl.MesialCheckEditor.Checked;
			return true;
		}

		/// <summary>
		/// Reached by three phrases; each toggles the incisal check box, and the phrase actually
		/// recognized is echoed.
		/// </summary>
		public bool Voice_IncisalOcclusal(Command vri, string Context, string RecogTxt)
		{
			_ViewForm.SurfSelectionControl.IncisalCheckEditor.Checked = !_ViewForm.SurfSelectionControl.IncisalCheckEditor.Checked;
			_vp.Voice.Speak(RecogTxt);
			return false;
		}

		public bool Voice_Distal(Command vri, string Context, string RecogTxt)
		{
			_ViewForm.SurfSelectionControl.DistalCheckEditor.Checked = !_ViewForm.SurfSelectionControl.DistalCheckEditor.Checked;
			return true;
		}

		public bool Voice_Lingual(Command vri, string Context, string RecogTxt)
		{
			_ViewForm.SurfSelectionControl.LingualCheckEditor.Checked = !_ViewForm.SurfSelectionControl.LingualCheckEditor.Checked;
			return true;
		}

		/// <summary>
		/// Reached by three phrases; each toggles the facial check box and echoes the recognized
		/// phrase.
		/// </summary>
		public bool Voice_FacialBuccal(Command vri, string Context, string RecogTxt)
		{
			_ViewForm.SurfSelectionControl.FacialCheckEditor.Checked = !_ViewForm.SurfSelectionControl.FacialCheckEditor.Checked;
			_vp.Voice.Speak(RecogTxt);
			return false;
		}

		public bool Voice_ClassFive(Command vri, string Context, string RecogTxt)
		{
			_ViewForm.SurfSelectionControl.ClassFiveCheckEditor.Checked = !_ViewForm.SurfSelectionControl.ClassFiveCheckEditor.Checked;
			return true;
		}

		/// <summary>
		/// Exclusive-or flips only the MesialPit bit: a set bit becomes cleared and a cleared bit
		/// becomes set, while the other flags are untouched.
		/// </summary>
		public bool Voice_PitMesial(Command vri, string Context, string RecogTxt)
		{
            _ViewForm.surfacePaintSelectionControl.SurfacePaintFlags ^= ESurfaceRestorationFlags.MesialPit;
			return true;
		}

		public bool Voice_PitMesiobuccal(Command vri, string Context, string RecogTxt)
		{
            _ViewForm.surfacePaintSelectionControl.SurfacePaintFlags ^= ESurfaceRestorationFlags.MesiobuccalPit;
			return true;
		}

		public bool Voice_PitMesiolingual(Command vri, string Context, string RecogTxt)
		{
            _ViewForm.surfacePaintSelectionControl.SurfacePaintFlags ^= ESurfaceRestorationFlags.MesiolingualPit;
			return true;
		}

		public bool Voice_PitDistal(Command vri, string Context, string RecogTxt)
		{
            _ViewForm.surfacePaintSelectionControl.SurfacePaintFlags ^= ESurfaceRestorationFlags.DistalPit;
			return true;
		}

		public bool Voice_PitDistobuccal(Command vri, string Context, string RecogTxt)
		{
            _ViewForm.surfacePaintSelectionControl.SurfacePaintFlags ^= ESurfaceRestorationFlags.DistobuccalPit;
			return true;
		}

		public bool Voice_PitDistolingual(Command vri, string Context, string RecogTxt)
		{
            _ViewForm.surfacePaintSelectionControl.SurfacePaintFlags ^= ESurfaceRestorationFlags.DistolingualPit;
			return true;
		}

		/// <summary>
		/// Cusp handlers use the same exclusive-or toggle on their own bit.
		/// </summary>
		public bool Voice_CuspMesiobuccal(Command vri, string Context, string RecogTxt)
		{
            _ViewForm.surfacePaintSelectionControl.SurfacePaintFlags ^= ESurfaceRestorationFlags.MesiobuccalCusp;
			return true;
		}

		public bool Voice_CuspMesiolingual(Command vri, string Context, string RecogTxt)
		{
            _ViewForm.surfacePaintSelectionControl.SurfacePaintFlags ^= ESurfaceRestorationFlags.MesiolingualCusp;
			return true;
		}

		public bool Voice_CuspDistobuccal(Command vri, string Context, string RecogTxt)
		{
            _ViewForm.surfacePaintSelectionControl.SurfacePaintFlags ^= ESurfaceRestorationFlags.DistobuccalCusp;
			return true;
		}

		public bool Voice_CuspDistoLingual(Command vri, string Context, string RecogTxt)
		{
			_ViewForm.surfacePaintSelectionControl.SurfacePaintFlags ^= ESurfaceRestorationFlags.DistolingualCusp;
			return true;
		}
	}
}
