using System.Drawing;
using System.IO;
using System.Linq;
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
        private HelpAboutForm() : this(LegacyFuncs.GetSerialNumber())
        {
        }

        private HelpAboutForm(string serialNumber)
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
                Text = program.GetName().Name + "\nVersion " + program.GetName().Version + "\nSerial number: " + serialNumber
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

        /// <summary>The native modules' About window: the serial number that the module hands over.</summary>
        public static void Launch(string serialNumber)
        {
            using (var form = new HelpAboutForm(serialNumber ?? string.Empty))
                form.ShowDialog();
        }

        /// <summary>The extended About window: the version of each program and library in the suite's folder.</summary>
        public static void LaunchExtendedDlg()
        {
            using (var form = new HelpAboutForm())
            {
                form.ClientSize = new Size(420, 360);
                var list = new ListBox { Dock = DockStyle.Bottom, Height = 220, Name = "listComponents" };
                string folder = Path.GetDirectoryName(typeof(HelpAboutForm).Assembly.Location);
                foreach (string file in Directory.GetFiles(folder, "*.dll").Concat(Directory.GetFiles(folder, "*.exe")).OrderBy(f => f))
                    list.Items.Add(Path.GetFileName(file) + "\t" + System.Diagnostics.FileVersionInfo.GetVersionInfo(file).FileVersion);
                form.Controls.Add(list);
                form.ShowDialog();
            }
        }
    }
}
