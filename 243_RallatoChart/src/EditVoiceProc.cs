using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.POAssist;

namespace Rallato.Chart
{
	/// <summary>
	/// Asks for a procedure's voice command: the procedure code and the phrase that posts it. A code
	/// that is not a procedure code, an empty phrase, or a code that already has a command (when
	/// adding) keeps the dialog open.
	/// </summary>
	public class EditVoiceProc : Form
	{
		private readonly TextBox _code = new TextBox { Left = 100, Top = 12, Width = 120, CharacterCasing = CharacterCasing.Upper };
		private readonly TextBox _command = new TextBox { Left = 100, Top = 44, Width = 200 };
		private readonly Button _ok = new Button { Text = "OK", Left = 144, Top = 80, DialogResult = DialogResult.OK };
		private readonly Button _cancel = new Button { Text = "Cancel", Left = 226, Top = 80, DialogResult = DialogResult.Cancel };
		private VoiceCommandList _commands;
		private string _editedCode;

		public EditVoiceProc()
		{
			Text = "Voice Procedure";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(312, 114);
			Controls.AddRange(new Control[] { new Label { Text = "Procedure Code", Left = 8, Top = 15, Width = 90 }, _code,
				new Label { Text = "Voice Command", Left = 8, Top = 47, Width = 90 }, _command, _ok, _cancel });
			AcceptButton = _ok;
			CancelButton = _cancel;
			FormClosing += EditVoiceProc_FormClosing;
		}

		/// <summary>A new command for a code that has none yet; null when cancelled.</summary>
		public static ProcedureVoiceCmd CreateVoiceCmd(VoiceCommandList commands)
		{
			using (var form = new EditVoiceProc { _commands = commands })
				return form.ShowDialog() == DialogResult.OK ? new ProcedureVoiceCmd(form._code.Text.Trim(), form._command.Text.Trim()) : null;
		}

		/// <summary>Changes the command (its code and phrase); false when cancelled.</summary>
		public static bool EditVoiceCmd(ref ProcedureVoiceCmd command, VoiceCommandList commands)
		{
			using (var form = new EditVoiceProc { _commands = commands, _editedCode = command.ADACode })
			{
				form._code.Text = command.ADACode;
				form._command.Text = command.Command;
				if (form.ShowDialog() != DialogResult.OK)
					return false;
				command = new ProcedureVoiceCmd(form._code.Text.Trim(), form._command.Text.Trim());
				return true;
			}
		}

		/// <summary>The reason the values can't be taken; null when they can.</summary>
		internal string Check(string code, string phrase)
		{
			if (RallatoSysCache.ProcedureCodes.LookUpByADACode(code) == null)
				return "\"" + code + "\" is not a valid procedure code.";
			if (phrase.Length == 0)
				return "Please enter the voice command.";
			if (_commands != null && code != _editedCode && _commands.ContainsKey(code))
				return "The procedure code \"" + code + "\" already has a voice command.";
			return null;
		}

		private void EditVoiceProc_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult != DialogResult.OK)
				return;
			string problem = Check(_code.Text.Trim(), _command.Text.Trim());
			if (problem != null)
			{
				Pelnero.Common.Helpers.RallatoMessageBox.Show(problem, "Pelnero Dental Systems");
				e.Cancel = true;
			}
		}
	}
}
