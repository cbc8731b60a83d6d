using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Questionnaire.QSetupForms
{
	/// <summary>
	/// The plain choice dialog that the setup's option dialogs share (written for the part: they were not in the
	/// tree): a prompt, one radio button a choice, OK and Cancel; the checked choice's index is the answer.
	/// </summary>
	public class OptionsDialog : Form
	{
		private readonly RadioButton[] _choices;

		protected OptionsDialog(string title, string prompt, params string[] choices)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			var label = new Label { Text = prompt, Location = new Point(12, 12), AutoSize = true, MaximumSize = new Size(360, 0) };
			Controls.Add(label);
			_choices = new RadioButton[choices.Length];
			int y = 48;
			for (int i = 0; i < choices.Length; i++, y += 26)
			{
				_choices[i] = new RadioButton { Text = choices[i], Location = new Point(24, y), AutoSize = true, Checked = i == 0 };
				Controls.Add(_choices[i]);
			}
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(200, y + 12) };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(285, y + 12) };
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new Size(375, y + 48);
		}

		protected RadioButton Choice(int index) => _choices[index];

		/// <summary>The index of the checked choice.</summary>
		protected int CheckedIndex
		{
			get
			{
				for (int i = 0; i < _choices.Length; i++)
					if (_choices[i].Checked)
						return i;
				return -1;
			}
		}
	}

	/// <summary>New form: a blank form, or a copy of the selected form (only when forms exist).</summary>
	public class NewQFormOptionsForm : OptionsDialog
	{
		public NewQFormOptionsForm(bool formsExist)
			: base("New Questionnaire Form", "How should the new form be created?",
				"Create a blank form", "Copy the selected form")
		{
			Choice(1).Enabled = formsExist;
		}

		public Rallato.Common.Questionaire.EQNewFormTypes ReturnType =>
			CheckedIndex == 1 ? Rallato.Common.Questionaire.EQNewFormTypes.BasedOnSelectedForm
				: Rallato.Common.Questionaire.EQNewFormTypes.WithNothingSetup;
	}

	/// <summary>Edit a form without responses: 0 modifies it in place, 1 makes a new version and sets this one inactive.</summary>
	public class EditQFormOptionsForm : OptionsDialog
	{
		public EditQFormOptionsForm()
			: base("Edit Questionnaire Form", "How should the form be edited?",
				"Modify this form", "Create a new version and make this form inactive")
		{
		}

		public int ReturnType => CheckedIndex;
	}

	/// <summary>Inactivate an unused form: 0 deletes it, 1 only sets it inactive.</summary>
	public class InactiveQFormOptionsForm : OptionsDialog
	{
		public InactiveQFormOptionsForm()
			: base("Inactivate Questionnaire Form", "This form has no responses.",
				"Delete the form", "Make the form inactive")
		{
		}

		public int ReturnType => CheckedIndex;
	}
}
