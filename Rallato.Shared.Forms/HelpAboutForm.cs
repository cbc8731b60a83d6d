using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Shared.Legacy;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// The modules' Help | About window: the program's name and version and the practice's serial number.
    /// </summary>
    public class HelpAboutForm : Form
    {
        private HelpAboutForm()
        {
            Assembly program = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            Text = "About Pelnero";
            ClientSize = new Size(320, 120);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            var label = new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Text = program.GetName().Name + "\nVersion " + program.GetName().Version + "\nSerial number: " + LegacyFuncs.GetSerialNumber()
            };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(label);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public static void Launch(IWin32Window owner)
        {
            using (var form = new HelpAboutForm())
                form.ShowDialog(owner);
        }
    }
}
