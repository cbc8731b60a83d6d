/*
 * Binds spoken commands to the Print Patient Chart form, using two command lists: one drives the
 * OK and Cancel buttons, the report-options combo and the print-preview checkbox, and the other
 * moves through the combo while it is dropped down. The form and the voice provider must be
 * injected before any vocabulary is sent or any command arrives, because every handler uses them.
 * The combo's DropDown and DropDownClosed handlers flip a shared flag and re-send vocabulary, so
 * SendVocab picks which list is active. Each Command names its handler method by string.
 */
using System;
using BRIVINO.Interfaces.Voice;

namespace Rallato.RptArchitect.Chart
{
	public class PrintPatientChartVoice : IReceiveFromVoice
	{
		private IVoiceProvider _vp;

        /// <summary>
        /// Main vocabulary, and the only list passed when unloading.
        /// </summary>
        private CommandList _CmdLst = new CommandList();
        /// <summary>
        /// Vocabulary used only while the options combo is dropped down.
        /// </summary>
        private CommandList _DropLstCmd = new CommandList();

		private PrintPatientChart _ViewForm;

		public PrintPatientChartVoice()
		{
			// The last string of each Command must match a handler method name below, so renaming
			// a handler means changing it here too.
			_CmdLst.Add(new Command(new VocabItem(100, "OK"), "Voice_OK"));
			_CmdLst.Add(new Command(new VocabItem(101, "Cancel"), "Voice_Cancel"));
			_CmdLst.Add(new Command(new VocabItem(102, "Select Report Options"), "Voice_SelectReportOptions"));
			_CmdLst.Add(new Command(new VocabItem(103, "Print Preview"), "Voice_PrintPreview"));


			// Select closes the combo. If comboSelectOptions_DropDownClosed is wired to the combo,
			// that switches back to the main list.
			_DropLstCmd.Add(new Command(new VocabItem(121, "Select"), "Voice_Select"));
			//Move Up <number>
            _DropLstCmd.Add(new Command(new VocabItem(124, "Move Up <1-9>", "Move Up <[opt]1-9>"), "Voice_MoveUpNum", "Moved up "));
			//Move Down <number>
            _DropLstCmd.Add(new Command(new VocabItem(125, "Move Down <1-9>", "Move Down <[opt]1-9>"), "Voice_MoveDownNum", "Moved down "));
			//Top
            _DropLstCmd.Add(new Command(new VocabItem(126, "Top"), "Voice_Top", "Top item selected"));
			//Bottom
            _DropLstCmd.Add(new Command(new VocabItem(127, "Bottom"), "Voice_Bottom", "Bottom item selected"));
		}

		public void InjectVoiceSend(IVoiceProvider vp)
		{
			_vp = vp;
		}

		public void InjectPrintPatientChartForm(PrintPatientChart ppc)
		{
			_ViewForm = ppc;
		}

        /// <summary>
        /// Set and cleared only by the combo drop-down handlers; SendVocab reads it to choose the
        /// list.
        /// </summary>
        private bool local_DooppedDown = false;
        public void SendVocab(object sender, EventArgs e)
        {
            if (local_DooppedDown)
            {
                _vp.Voice.SendCommand("Print Patient Chart", this, "PrintPatientChart", 3, _DropLstCmd);
            }
            else
            {
                _vp.Voice.SendCommand("Print Patient Chart", this, "PrintPatientChart", 3, _CmdLst);
            }
        }

		public void UnloadVocab(object sender, EventArgs e)
		{
			// Always unloads _CmdLst, even when the drop-down list was the one last sent.
			_vp.Voice.SendCommand("Print Patient Chart", this, "PrintPatientChart", 8, _CmdLst);
		}

		public void Closed(object sender, EventArgs e)
		{
		}

		public void ReceiveCommand(string Context, long RetCode, string RecognizedText)
		{
			// Code 3 re-sends whichever list the flag selects, code 7 brings the form's window
			// forward, and any other code is ignored.
			switch (RetCode)
			{
				case 3:
					SendVocab(this, null);
					break;
				case 7:
					_vp.ActivateWindow(_ViewForm.Handle);
					break;
				default:
					break;
			}
		}

		public bool Voice_OK(Command vri, string Context, string RecogTxt)
		{
			_ViewForm.AcceptButton.PerformClick();
			return true;
		}

		public bool Voice_Cancel(Command vri, string Context, string RecogTxt)
		{
			_ViewForm.CancelButton.PerformClick();
			return true;
		}

		public bool Voice_SelectReportOptions(Command vri, string Context, string RecogTxt)
		{
			// Opening the combo programmatically is what switches to the drop-down vocabulary, if
			// the DropDown handler is wired.
			_ViewForm.comboSelectOptions.DroppedDown = true;
			return true;
		}

		public bool Voice_PrintPreview(Command vri, string Context, string RecogTxt)
		{
			// Toggles first, so the spoken text reports the new state.
			_ViewForm.checkBoxPrintPreview.Checked = !_ViewForm.checkBoxPrintPreview.Checked;
			string say = "Not showing a Print Preview";
			if (_ViewForm.checkBoxPrintPreview.Checked)
			{
				say = "Show Print Preview";
			}
			_vp.Voice.Speak(say);
			return false;	//We are done no need to activate this window
		}

		public void comboSelectOptions_DropDown(object sender, EventArgs e)
		{
            local_DooppedDown = true;
			SendVocab(sender, e);
		}

		public void comboSelectOptions_DropDownClosed(object sender, EventArgs e)
		{
			local_DooppedDown = false;
			SendVocab(sender, e);
		}

		public bool Voice_Select(Command vri, string Context, string RecogTxt)
		{
			_ViewForm.comboSelectOptions.DroppedDown = false;
			return true;
		}

		private bool comboMove(int movement)
		{
			// The target index is clamped to the list. For example, with 5 items and index 3,
			// moving down 4 gives 7, clamped to 4. With nothing selected (index -1), moving down 1
			// lands on 0. An empty list returns false, and nothing is spoken.
			int max = _ViewForm.comboSelectOptions.Items.Count;
			if (max == 0)
			{
				return false;
			}

			int selIndex = _ViewForm.comboSelectOptions.SelectedIndex + movement;
			if (selIndex < 0)
				selIndex = 0;
			if (selIndex >= max)
				selIndex = max - 1;

            _ViewForm.comboSelectOptions.SelectedItem = _ViewForm.comboSelectOptions.Items[selIndex];

			return true;
		}

		public bool Voice_MoveUpNum(Command vri, string Context, string RecogTxt)
		{
			int num = 1;
            // "Move Up 3" is longer than the 8-character prefix, so Substring(8) yields "3". A
            // bare "Move Up" keeps the default of one step.
            if (RecogTxt.Length > "Move Up ".Length)
            {
                num = int.Parse(RecogTxt.Substring("Move Up ".Length));
            }

            if (comboMove(-num))
            {
                _vp.Voice.Speak(RecogTxt);
            }

			return false;
		}

		public bool Voice_MoveDownNum(Command vri, string Context, string RecogTxt)
		{
			int num = 1;
            if (RecogTxt.Length > "Move Down ".Length)
            {
                num = int.Parse(RecogTxt.Substring("Move Down ".Length));
            }

			if (comboMove(num))
			{
				_vp.Voice.Speak(RecogTxt);
			}

			return false;
		}


		public bool Voice_Top(Command vri, string Context, string RecogTxt)
		{
            // Returns false without changing the selection when the combo is empty.
            if (_ViewForm.comboSelectOptions.Items.Count > 0)
			{
                _ViewForm.comboSelectOptions.SelectedIndex = 0;

				return true;
			}
			else
			{
				return false;
			}
		}

		public bool Voice_Bottom(Command vri, string Context, string RecogTxt)
		{
            // An empty combo gives -1 here, so the selection is left alone.
            int selIndex = _ViewForm.comboSelectOptions.Items.Count - 1;
            if (selIndex >= 0)
            {
                _ViewForm.comboSelectOptions.SelectedIndex = selIndex;

                return true;
            }
            else
            {
                return false;
            }
		}
	}
}
