using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls;

namespace Rallato.Chart
{
	/// <summary>
	/// Asks for the days that the progress notes show (View > Progress Notes > By Date): a From and a
	/// To date, today to today at first. A From date after the To date keeps the dialog open.
	/// </summary>
	public class ProgNotesDateRangeForm : Form
	{
		private readonly RallatoDateRangePickerControl _range = new RallatoDateRangePickerControl { Left = 8, Top = 8, Width = 280, Height = 50 };
		private readonly Button _ok = new Button { Text = "OK", Left = 126, Top = 66, DialogResult = DialogResult.OK };
		private readonly Button _cancel = new Button { Text = "Cancel", Left = 208, Top = 66, DialogResult = DialogResult.Cancel };

		public ProgNotesDateRangeForm()
		{
			Text = "Progress Notes by Date";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(294, 100);
			// "to" stands between the range control's two date boxes.
			Controls.AddRange(new Control[] { new Label { Text = "to", Left = 137, Top = 33, Width = 18 }, _range, _ok, _cancel });
			AcceptButton = _ok;
			CancelButton = _cancel;
			_range.ToDate = DateTime.Today;
			_range.FromDate = DateTime.Today;
			FormClosing += ProgNotesDateRangeForm_FormClosing;
		}

		/// <summary>The range chosen (MinValue and MaxValue with "All dates"); false when cancelled.</summary>
		public static bool AskDateRange(IWin32Window owner, out DateTime from, out DateTime to)
		{
			using (var form = new ProgNotesDateRangeForm())
			{
				bool chosen = form.ShowDialog(owner) == DialogResult.OK;
				from = form._range.FromDate;
				to = form._range.ToDate;
				return chosen;
			}
		}

		private void ProgNotesDateRangeForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK && !_range.IsValidRange)
			{
				Pelnero.Common.Helpers.RallatoMessageBox.Show("The From date is after the To date.", "Pelnero Dental Systems");
				e.Cancel = true;
			}
		}
	}
}
