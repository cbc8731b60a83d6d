using System.Drawing;
using System.Windows.Forms;
using Rallato.Updater.Interfaces;

namespace Rallato.Updater
{
    /// <summary>
    /// Asks whether an update may replace a file in the documents folder: Yes (this file), Yes to All
    /// (DialogResult OK: this and every later one), No (skip this file).
    /// </summary>
    public class YNYesToAll : Form
    {
        public YNYesToAll(IIocContainer container, string fileToDrop)
        {
            Text = container.ResolveProductSpecificSettings().ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            ClientSize = new Size(440, 120);
            var label = new Label
            {
                Text = "The update is about to replace this file in the documents folder:\n" + fileToDrop + "\n\nReplace it?",
                Location = new Point(12, 12),
                Size = new Size(416, 64)
            };
            var yesButton = new Button { Text = "Yes", Location = new Point(191, 84), Size = new Size(75, 25), DialogResult = DialogResult.Yes };
            var yesToAllButton = new Button { Text = "Yes to All", Location = new Point(272, 84), Size = new Size(75, 25), DialogResult = DialogResult.OK };
            var noButton = new Button { Text = "No", Location = new Point(353, 84), Size = new Size(75, 25), DialogResult = DialogResult.No };
            Controls.AddRange(new Control[] { label, yesButton, yesToAllButton, noButton });
            AcceptButton = yesButton;
        }
    }
}
