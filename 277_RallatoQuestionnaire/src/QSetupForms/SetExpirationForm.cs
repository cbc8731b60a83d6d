using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Questionnaire.QSetupForms
{
	/// <summary>
	/// How long a form's responses stay current, in months (1-99; 0, unchecked, never expires). Written for the
	/// part: it was not in the tree.
	/// </summary>
	public class SetExpirationForm : Form
	{
		private readonly CheckBox _expires = new CheckBox { Text = "Responses expire after (months):", AutoSize = true, Location = new Point(12, 40) };
		private readonly NumericUpDown _months = new NumericUpDown { Minimum = 1, Maximum = 99, Location = new Point(230, 38), Width = 60 };

		public SetExpirationForm(string formName, short expirationTimeSpan)
		{
			Text = "Set Expiration";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			Controls.Add(new Label { Text = formName, AutoSize = true, Location = new Point(12, 12) });
			_expires.Checked = expirationTimeSpan > 0;
			_months.Value = Math.Max(1, Math.Min(99, (int)expirationTimeSpan));
			_months.Enabled = _expires.Checked;
			_expires.CheckedChanged += (s, e) => _months.Enabled = _expires.Checked;
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(130, 76) };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(215, 76) };
			Controls.AddRange(new Control[] { _expires, _months, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new Size(300, 112);
		}

		public short ExpirationTimeSpan => _expires.Checked ? (short)_months.Value : (short)0;
	}
}
