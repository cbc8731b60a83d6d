using System;
using System.Windows.Forms;

namespace eDex.HelperForms
{
    /// <summary>eDex's settings: the minutes of idle time after which the window locks (0: never).</summary>
    public class SettingsForm : Form
    {
        private readonly NumericUpDown _minutes = new NumericUpDown { Minimum = 0, Maximum = 240, Width = 60 };

        public SettingsForm(SettingsRecord settings)
        {
            Text = "eDex Settings";
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            _minutes.Value = Math.Min(_minutes.Maximum, settings.LockDelay / 60000);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
            panel.Controls.AddRange(new Control[] { new Label { Text = "Lock eDex after this many idle minutes (0: never):", AutoSize = true }, _minutes, ok, cancel });
            Controls.Add(panel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public static void Launch(SettingsRecord settings)
        {
            using (SettingsForm form = new SettingsForm(settings))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                settings.LockDelay = (long)form._minutes.Value * 60000;
                settings.Save();
            }
        }
    }
}
