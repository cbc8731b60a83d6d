using System.Drawing;
using System.Windows.Forms;

namespace FamilyEdit.Views
{
	/// <summary>
	/// Shown when saving the family edit failed: Retry keeps the wizard open to try again, Cancel
	/// closes it (FamilyEditMainViewPresenter reads the dialog result).
	/// </summary>
	public class UnableToEditErrorMessageView : Form
	{
		public UnableToEditErrorMessageView()
		{
			Text = "Family Edit";
			ClientSize = new Size(380, 120);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			var message = new Label { Dock = DockStyle.Fill, Padding = new Padding(10), Text = "The family could not be edited. Choose Retry to try again, or Cancel to close Family Edit without saving." };
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			var retry = new Button { Text = "Retry", DialogResult = DialogResult.Retry };
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(retry);
			Controls.Add(message);
			Controls.Add(buttons);
			AcceptButton = retry;
			CancelButton = cancel;
		}
	}
}
