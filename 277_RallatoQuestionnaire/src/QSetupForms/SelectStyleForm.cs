using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Questionnaire.QSetupForms
{
	/// <summary>
	/// Picks the page style (a theme folder under the questionnaire templates' styles/themes) used to view or to
	/// print the forms. Written for the part: it was not in the tree.
	/// </summary>
	public class SelectStyleForm : Form
	{
		public enum VIEW_FORM_TYPE { Viewing, Printing }

		private readonly ListBox _styles = new ListBox { Location = new Point(12, 12), Size = new Size(260, 160) };

		public SelectStyleForm(HTTPManager httpManager, string style, VIEW_FORM_TYPE formType)
		{
			Text = formType == VIEW_FORM_TYPE.Printing ? "Select Print Style" : "Select View Style";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			string[] names = PracticeInfo.GetStyleNames();
			if (names != null)
				_styles.Items.AddRange(names);
			_styles.SelectedItem = style;
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(116, 182) };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(197, 182) };
			Controls.AddRange(new Control[] { _styles, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new Size(284, 216);
			Style = style;
			FormClosing += (s, e) =>
			{
				if (DialogResult == DialogResult.OK && _styles.SelectedItem != null)
					Style = (string)_styles.SelectedItem;
			};
		}

		/// <summary>The chosen style (the one passed in until another is chosen).</summary>
		public string Style { get; private set; }
	}
}
