using System.Drawing;
using System.Windows.Forms;
using Rallato.Shared.Nondb;

namespace Rallato.Controls.Presenter
{
	/// <summary>
	/// A message box with a "Do not show this message again" box. Once that box is checked, the message
	/// with this key is not shown again (kept in the settings' [NeverShowAgain] section) and Show
	/// gives OK.
	/// </summary>
	public static class RallatoNeverShowAgainMessageBox
	{
		private const string Section = "NeverShowAgain";

		public static DialogResult Show(string key, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			if (RegFuncs.GetInfString(Section, key, "0") == "1")
				return DialogResult.OK;
			using (Form form = new Form { Text = caption, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterScreen, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink })
			{
				FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10) };
				panel.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(480, 0) });
				CheckBox never = new CheckBox { Text = "Do not show this message again", AutoSize = true };
				panel.Controls.Add(never);
				FlowLayoutPanel row = new FlowLayoutPanel { AutoSize = true };
				foreach (DialogResult result in Results(buttons))
					row.Controls.Add(new Button { Text = result.ToString(), DialogResult = result });
				panel.Controls.Add(row);
				form.Controls.Add(panel);
				DialogResult answer = form.ShowDialog();
				if (never.Checked)
					RegFuncs.WriteInfString(Section, key, "1");
				return answer;
			}
		}

		private static DialogResult[] Results(MessageBoxButtons buttons)
		{
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
				case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
				case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
				case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
				case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
				default: return new[] { DialogResult.OK };
			}
		}
	}
}
