using System.Drawing;
using System.Windows.Forms;

namespace HealthHistory.Forms
{
    /// <summary>The plain layout of the module's small dialogs: a fixed dialog with OK and Cancel at the bottom right.</summary>
    internal static class DialogLayout
    {
        internal static void Setup(Form form, string title, Size client, Button ok, Button cancel)
        {
            form.Text = title;
            form.ClientSize = client;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = form.MinimizeBox = form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            ok.Text = "OK";
            ok.SetBounds(client.Width - 170, client.Height - 35, 75, 25);
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(client.Width - 88, client.Height - 35, 75, 25);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            form.Controls.Add(ok);
            form.Controls.Add(cancel);
        }

        internal static Label AddLabel(Form form, string text, int x, int y, int width)
        {
            var label = new Label { Text = text, AutoSize = false };
            label.SetBounds(x, y, width, 36);
            form.Controls.Add(label);
            return label;
        }
    }
}
